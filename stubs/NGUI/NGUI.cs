// NGUI stand-in: the widgets that the scripts use, with only the members that they call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : MonoBehaviour
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>Plain stand-in: there are no pixels to measure, so it only gives the sprite a visible scale.</summary>
    public void MakePixelPerfect() { transform.localScale = new Vector3(1, 1, 1); }
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
}

public class UIButton : MonoBehaviour
{
}
