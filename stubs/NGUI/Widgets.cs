// Replaces NGUI: the widget, panel, root and atlas types the game's scripts use, written from their calls.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        TopRight,
        Center,
    }

    public Pivot pivot;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    /// <summary>
    /// The body is empty in this stub, while NGUI's MakePixelPerfect resizes the widget to its
    /// sprite or texture's native size.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public bool isGray;

    public void GrayScale(bool bGray)
    {
        isGray = bGray;
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
    }
}

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ResizeFreely,
    }

    public enum Effect
    {
        Shadow,
    }

    public string text = "";
    public int fontSize;
    public FontStyle fontStyle;
    public Font trueTypeFont;
    public NGUIText.Alignment alignment;
    public Overflow overflowMethod;
    public Effect effectStyle;
    public Color effectColor;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIRoot : MonoBehaviour
{
}

[System.Serializable]
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

/// The atlas's name is its GameObject's name; its sprites are a plain list.
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}

public class NGUIDebug : MonoBehaviour
{
}
