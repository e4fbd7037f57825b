using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scenes that the UI buttons lead to.
/// </summary>
public class SceneController : MonoBehaviour {

    public static SceneController instance;

    void Awake()
    {
        instance = this;
    }

    public void LoadingScene(string scene_name)
    {
        SceneManager.LoadScene(scene_name);
    }
}
