using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the engine would, then reads commands from standard input, one a line:
/// "Type.Method [arg]" taps that method on the component of that type in the scene (a GameObject
/// argument is the object at that path), "wait S" runs S seconds, "show" prints the active objects,
/// "load Name" loads a scene as the modes that are not in this code do when they end.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            try
            {
                if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                else if (words[0] == "show") Engine.Roots.ToList().ForEach(g => Show(g.transform, ""));
                else if (words[0] == "load")
                {
                    SceneManager.LoadScene(words[1]);
                    Engine.Step();
                }
                else if (words[0] != "")
                {
                    Tap(words[0], words.Length > 1 ? words[1] : null);
                    Engine.Step();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Tap(string command, string arg)
    {
        string[] names = command.Split('.');
        Type type = typeof(UIControl).Assembly.GetType(names[0]) ?? throw new ArgumentException("no type " + names[0]);
        MethodInfo method = type.GetMethod(names[1]) ?? throw new ArgumentException("no method " + command);
        object[] args = method.GetParameters()
            .Select(p => p.ParameterType == typeof(GameObject) ? GameObject.Find(arg) : (object)arg).ToArray();
        method.Invoke(UnityEngine.Object.FindObjectOfType(type), BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return;
        path += t.name;
        string line = path;
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        UISlider slider = t.GetComponent<UISlider>();
        if (label) line += " text=\"" + label.text + "\"";
        if (sprite) line += " sprite=" + sprite.spriteName;
        if (slider) line += " value=" + slider.value.ToString(CultureInfo.InvariantCulture);
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), path + "/");
        }
    }
}
