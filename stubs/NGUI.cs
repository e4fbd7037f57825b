// Stand-in for NGUI's widgets and tweens: a plain replacement with the members src/ uses. Nothing is
// drawn; the host's "show" prints the texts, sprite names and slider values.
using UnityEngine;

public class UIWidget : Component
{
    public int width;
    public int height;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UI2DSprite : UIWidget { }

public class UISlider : Component
{
    public float value;
}

public class UIButton : Component
{
    string sprite;

    // Also swaps the sprite shown, as NGUI's sprite swap does.
    public string normalSprite
    {
        get { return sprite; }
        set { sprite = GetComponent<UISprite>().spriteName = value; }
    }
}

public class TweenPosition : Component
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;

    public void ResetToBeginning() { transform.localPosition = from; }

    public void PlayForward()
    {
        Engine.Animate(this, duration, f => transform.localPosition = Vector3.Lerp(from, to, f));
    }
}

public class UICenterOnChild : Component
{
    // Moves the grid so that the child sits at its centre.
    public void CenterOn(Transform target)
    {
        transform.localPosition = new Vector3(-target.localPosition.x, -target.localPosition.y, 0);
    }
}
