/*
 * Builds an NGUI icon from child widgets that are created only when first needed: a background,
 * seven layered sprites and five labels at the corners or center, each held in an array indexed by
 * its enum. SetBackSprite reads the atlas entry's type. It then either assigns a UISprite at once
 * or requests a UI2DSprite through a callback, showing one background and hiding the other.
 * Overlay sprites and labels are made by SetSprite and SetLabelText and placed from m_Width,
 * m_Height, m_SubSize and m_Depth. SetSize and SetDepth recompute the same positions and depth
 * offsets for whichever widgets exist. Subclasses supply the Data property.
 */
using UnityEngine;
using System;

//아이템 UI
public abstract class CBaseIcon : MonoBehaviour
{
    /// <summary>
    /// Label slots. The values index m_LabelList and GlobalUtill.IconLabelName, and Max is the slot
    /// count (5), not a slot.
    /// </summary>
    public enum ELABEL
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
        Max
    }
    /// <summary>
    /// Sprite slots that index m_SpriteList, m_SpriteIdList and GlobalUtill.IconSpriteName. Max (7)
    /// sizes those arrays.
    /// </summary>
    public enum ESPRITE
    {
        Center_0,
        Center_1,
        Center_2,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Max
    };

    public UIButton m_Button;        public Font m_Font;
    /// <summary>
    /// At most one of these is shown at a time; SetBackSprite creates whichever one the atlas type
    /// needs and deactivates the other.
    /// </summary>
    protected UISprite m_Background; protected UI2DSprite m_Background_2D;
    public abstract object Data { get; set; }
    /// <summary>
    /// Font size used when SetLabelText creates a label on demand.
    /// </summary>
    public int m_FontSize = 22;
    /// <summary>
    /// Icon size in pixels. Widgets use a top-left pivot, so the icon spans x 0..m_Width and y
    /// 0..-m_Height.
    /// </summary>
    protected int m_Width = 80;
    protected int m_Height = 80;
    /// <summary>
    /// Base NGUI depth of the background; every other widget's depth is an offset from it, as
    /// SetDepth reapplies.
    /// </summary>
    protected int m_Depth = 11;
    /// <summary>
    /// Side length of the square corner sprites.
    /// </summary>
    protected int m_SubSize = 30;
    
    /// <summary>
    /// Id of the background atlas entry last requested. 0 means none, which makes the next
    /// SetBackSprite load even an unchanged id.
    /// </summary>
    protected uint m_AtlasID;
    protected UnityEngine.GameObject m_OnParentEvent;

    //Sprite
    protected UISprite[] m_SpriteList = new UISprite[(int)ESPRITE.Max] { null, null , null , null , null , null , null };
    /// <summary>
    /// Id last applied to each sprite slot, so a repeated request for the same id is skipped. NONE
    /// means nothing has been applied yet.
    /// </summary>
    protected EICON_SPRITE_ID[] m_SpriteIdList = new EICON_SPRITE_ID[(int)ESPRITE.Max] { EICON_SPRITE_ID.NONE, EICON_SPRITE_ID.NONE, EICON_SPRITE_ID.NONE, EICON_SPRITE_ID.NONE, EICON_SPRITE_ID.NONE, EICON_SPRITE_ID.NONE, EICON_SPRITE_ID.NONE };
    
    //Label
    protected UILabel[] m_LabelList = new UILabel[(int)ELABEL.Max] { null, null , null , null , null };

    /// <summary>
    /// Holds a boxed int 0 until a subclass assigns Data.
    /// </summary>
    protected object m_Data = 0;

    protected UIABPlaySound m_Sound;
    /// <summary>
    /// Adds the sound component on the first call and reuses it afterwards, so later calls only
    /// change its id and trigger.
    /// </summary>
    public void SetSound(uint Id, UIABPlaySound.Trigger Trigger)
    {        
        if ( m_Sound == null)
        {
            m_Sound = gameObject.AddComponent<UIABPlaySound>();
        }
        
        if (m_Sound == null)
        {
            return;
        }

        m_Sound.m_ID = (int)Id;
        m_Sound.trigger = Trigger;
    }

    /// <summary>
    /// Null-safe overload for widgets; it forwards to the GameObject version.
    /// </summary>
    void GameObjectActive(UIWidget UW, bool bActive)
    {
        if ( UW != null )
        {            
            GameObjectActive(UW.gameObject, bActive);            
        }
    }

    /// <summary>
    /// Calls SetActive only when the state differs, so an object already in the requested state is
    /// left alone.
    /// </summary>
    void GameObjectActive(GameObject Go, bool bActive)
    {
        if ( Go != null)
        {
            if ( bActive )
            {
                if (!Go.activeSelf)
                {
                    Go.SetActive(true);
                }
            }
            else
            {
                if (Go.activeSelf)
                {
                    Go.SetActive(false);
                }                
            }
        }        
    }

    /// <summary>
    /// Adds a UISprite child to this object, then names it, sizes it and sets its pivot, depth and
    /// active state. Returns null with a log line when NGUI fails to add it.
    /// </summary>
    UISprite CreateUISprite(string ObjectName, int Width, int Height, int Depth, UIWidget.Pivot Pivot, bool bActive)
    {
        UISprite Sprite = NGUITools.AddSprite(gameObject);	//UIWidget 의 depth가 꼬일수가 있음...

        if (Sprite == null)
        {
            Debug.Log("CreateUISprite" + ObjectName);
            return null;
        }

        Sprite.gameObject.name = ObjectName;
        Sprite.pivot = Pivot;

        Sprite.depth = Depth;
        Sprite.width = Width;
        Sprite.height = Height;

        Sprite.gameObject.SetActive(bActive);

        return Sprite;
    }
    /// <summary>
    /// Same steps as CreateUISprite but adds a UI2DSprite, which is used for the background when
    /// the atlas entry is a loose sprite.
    /// </summary>
    UI2DSprite CreateUISprite2D(string ObjectName, int Width, int Height, int Depth, UIWidget.Pivot Pivot, bool bActive)
    {
        UI2DSprite Sprite = NGUITools.AddWidget<UI2DSprite>(gameObject);

        if (Sprite == null)
        {
            Debug.Log("CreateUISprite" + ObjectName);
            return null;
        }

        Sprite.gameObject.name = ObjectName;
        Sprite.pivot = Pivot;

        Sprite.depth = Depth;
        Sprite.width = Width;
        Sprite.height = Height;

        Sprite.gameObject.SetActive(bActive);

        return Sprite;
    }

    //아이템 On,Off
    public void SetEnabled(bool bEnabled)
    {
        if ( m_Button != null )
        {
            m_Button.isEnabled = bEnabled;
        }
    }

    /// <summary>
    /// Clears the background image on both widget kinds and resets m_AtlasID to 0, so a later
    /// SetBackSprite with any id, even the previous one, loads again.
    /// </summary>
    public virtual void SetDefaultSprite()
    {
        m_AtlasID = 0;

        if( null != m_Background )
        {
            m_Background.atlas = null;
            m_Background.spriteName = null;
            m_Button.normalSprite = null;
        }

        if( null != m_Background_2D )
        {
            m_Background_2D.sprite2D = null;
            m_Button.normalSprite2D = null;
        }
    }

    /// <summary>
    /// Tints the button's default color, both backgrounds and every existing label. The overlay
    /// sprites in m_SpriteList keep their color.
    /// </summary>
    public void SetColor(Color color)
    {
        m_Button.defaultColor = color;
        if (m_Background != null)
            m_Background.color = color;

        if (m_Background_2D != null)
            m_Background_2D.color = color;

        for (int Index1 = 0; Index1 < m_LabelList.Length; ++Index1)
        {
            if (m_LabelList[Index1])
                m_LabelList[Index1].color = color;
        }
    }

    /// <summary>
    /// Skips only when the requested id equals a nonzero id already stored, so a request for 0
    /// never skips. The id is stored before the lookup, and a missing atlas entry returns with the
    /// widgets unchanged.
    /// </summary>
    public void SetBackSprite(uint AtlasID)
    {
        if (m_AtlasID != 0 && m_AtlasID == AtlasID)
            return;

        m_AtlasID = AtlasID;

        SAtlasFileList? AtlasFileList = Global.DataMgr.GetAtlasFileList(m_AtlasID);
        if (!AtlasFileList.HasValue)
            return;

        switch ((ERESOURCE_TEX_PATH)AtlasFileList.Value.Type)
        {
            // Unknown atlas types are handled as UI_ATLAS.
            default:
            case ERESOURCE_TEX_PATH.UI_ATLAS:
                {
                    if (m_Background == null)
                    {
                        // Created on first use at the icon's full size, with a top-left pivot at
                        // the origin.
                        m_Background = CreateUISprite("Background", m_Width, m_Height, m_Depth, UIWidget.Pivot.TopLeft, true);
                        m_Background.transform.localPosition = Vector3.zero;
                    }

                    if (m_Background_2D != null)
                        GameObjectActive(m_Background_2D, false);

                    // The button's normal sprite follows the background only when the atlas
                    // assignment succeeds.
                    if (Global.DataMgr.SetAtlasSprite(m_AtlasID, m_Background))
                    {
                        m_Button.normalSprite = m_Background.spriteName;
                    }
                }
                GameObjectActive(m_Background, true);
                break;

            case ERESOURCE_TEX_PATH.SPRITE:
                {
                    if (m_Background_2D == null)
                    {
                        m_Background_2D = CreateUISprite2D("Background2D", m_Width, m_Height, m_Depth, UIWidget.Pivot.TopLeft, true);
                        m_Background_2D.transform.localPosition = Vector3.zero;
                    }

                    if (m_Background != null)
                        GameObjectActive(m_Background, false);

                    // The 2D sprite arrives through a callback. It is dropped when null or when
                    // m_AtlasID has moved on to another id, so a late result from an earlier
                    // request cannot overwrite the newest background.
                    Global.DataMgr.SetAtlasSprite2D(m_AtlasID, (ID, Obj) =>
                    {
                        if (Obj == null)
                        {
                            return;
                        }

                        if (m_AtlasID != ID)
                        {
                            return;
                        }

                        if (m_Background_2D != null)
                            m_Background_2D.sprite2D = Obj;

                        if (m_Button != null)
                            m_Button.normalSprite2D = Obj;
                    });
                }
                // Shown right away, possibly before the callback has delivered the sprite.
                GameObjectActive(m_Background_2D, true);
                break;
        }
    }

    /// <summary>
    /// Converts the enum to its uint value so both overloads share the same cached id in m_AtlasID.
    /// </summary>
    public void SetBackSprite(EICON_SPRITE_ID ID)
    {
        SetBackSprite((uint)ID);
    }

    //각 파트에 Sprite생성
    protected bool CreateSprite(ESPRITE Type)
    {
        // Returns false when the slot already has a sprite, so repeated calls keep the existing
        // widget.
        if ( null != m_SpriteList[(int)Type] )
        {
            return false;
        }

        switch (Type)
        {
            //제일 아래 Sprite
            case ESPRITE.Center_0:
                // Made 10 px larger than the icon and shifted by (-5, 5), so it overhangs each
                // edge by 5 px; at the default 80x80 it is 90x90. Depth +10 puts it over the
                // background.
                m_SpriteList[(int)Type] = CreateUISprite(GlobalUtill.IconSpriteName[(int)Type], m_Width + 10, m_Height + 10, m_Depth + 10, UIWidget.Pivot.TopLeft, true);
                if (null == m_SpriteList[(int)Type])
                    return false;

                m_SpriteList[(int)Type].transform.localPosition = new Vector3(-5, 5);
                break;

            //중간 Sprite
            case ESPRITE.Center_1:
                // Depth +11 puts it one above Center_0.
                m_SpriteList[(int)Type] = CreateUISprite(GlobalUtill.IconSpriteName[(int)Type], m_Width, m_Height, m_Depth + 11, UIWidget.Pivot.TopLeft, true);
                if (null == m_SpriteList[(int)Type])
                    return false;

                m_SpriteList[(int)Type].transform.localPosition = Vector3.zero;
                break;

            //제일 위 Sprite
            case ESPRITE.Center_2:
                // Depth m_Depth - 1 is one below the background's depth; in NGUI a higher depth
                // draws on top within a panel.
                m_SpriteList[(int)Type] = CreateUISprite(GlobalUtill.IconSpriteName[(int)Type], m_Width, m_Height, m_Depth - 1, UIWidget.Pivot.TopLeft, true);
                if (null == m_SpriteList[(int)Type])
                    return false;

                m_SpriteList[(int)Type].transform.localPosition = Vector3.zero;
                break;

            case ESPRITE.TopLeft:
                // Corner sprites are m_SubSize squares at depth +1, above the background but below
                // Center_0 and Center_1.
                m_SpriteList[(int)Type] = CreateUISprite(GlobalUtill.IconSpriteName[(int)Type], m_SubSize, m_SubSize, m_Depth + 1, UIWidget.Pivot.TopLeft, true);
                if (null == m_SpriteList[(int)Type])
                    return false;

                m_SpriteList[(int)Type].transform.localPosition = Vector3.zero;
                break;

            case ESPRITE.TopRight:
                m_SpriteList[(int)Type] = CreateUISprite(GlobalUtill.IconSpriteName[(int)Type], m_SubSize, m_SubSize, m_Depth + 1, UIWidget.Pivot.TopLeft, true);
                if (null == m_SpriteList[(int)Type])
                    return false;

                // Right-aligned: with width 80 and size 30, x is 50, so the 30 px square ends at
                // the right edge.
                m_SpriteList[(int)Type].transform.localPosition = new Vector3(m_Width - m_SubSize, 0);
                break;

            case ESPRITE.BottomLeft:
                m_SpriteList[(int)Type] = CreateUISprite(GlobalUtill.IconSpriteName[(int)Type], m_SubSize, m_SubSize, m_Depth + 1, UIWidget.Pivot.TopLeft, true);
                if (null == m_SpriteList[(int)Type])
                    return false;

                // y is negative because the top-left pivot puts the icon below its origin; at
                // height 80 and size 30, y is -50.
                m_SpriteList[(int)Type].transform.localPosition = new Vector3(0, (m_Height - m_SubSize) * -1 );
                break;

            case ESPRITE.BottomRight:
                m_SpriteList[(int)Type] = CreateUISprite(GlobalUtill.IconSpriteName[(int)Type], m_SubSize, m_SubSize, m_Depth + 1, UIWidget.Pivot.TopLeft, true);
                if (null == m_SpriteList[(int)Type])
                    return false;

                m_SpriteList[(int)Type].transform.localPosition = new Vector3(m_Width - m_SubSize, (m_Height - m_SubSize) * -1 );
                break;
        }

        return true;
    }

    //Sprite 설정
    protected bool SetSprite(EICON_SPRITE_ID ID, UISprite Sprite, bool bAtlasSize = false)
    {
        // Assigns an atlas sprite to an existing UISprite. Returns false for a null widget, an
        // unknown id or an entry whose type is not UI_ATLAS, leaving the widget untouched in each
        // of those cases.
        if ( Sprite == null )
        {
            Debug.LogWarning("Sprite==null");
            return false;
        }

        SAtlasFileList? AtlasFileList = Global.DataMgr.GetAtlasFileList((uint)ID);
        if (!AtlasFileList.HasValue)
        {
            return false;
        }

        if (AtlasFileList.Value.Type != (int)ERESOURCE_TEX_PATH.UI_ATLAS)
        {
            return false;
        }

        Sprite.atlas = Global.ResMgr.LoadUIAtlas(AtlasFileList.Value.AtlasPrefab);
        Sprite.spriteName = AtlasFileList.Value.SpriteName;

        // Optionally replaces the widget's size with the sprite's own size in the atlas.
        if ( bAtlasSize )
        {
            UISpriteData SpriteData = Sprite.atlas.GetSprite(Sprite.spriteName);
            if (SpriteData != null)
            {
                Sprite.width = SpriteData.width;
                Sprite.height = SpriteData.height;
            }
        }

        return true;
    }

    /// <summary>
    /// Caches the applied id in SaveID and skips a repeat. The id is stored only when assignment
    /// succeeds, so a failed id is tried again on the next call.
    /// </summary>
    protected void SetSprite(ref EICON_SPRITE_ID SaveID, EICON_SPRITE_ID ID, UISprite Sprite, bool bAtlasSize = false)
    {
        if (ID == SaveID)
        {
            return;
        }

        if (SetSprite(ID, Sprite, bAtlasSize) == true)
        {
            SaveID = ID;
        }
    }

    //Sprite 출력 밑 설정
    public void SetSprite(ESPRITE Type, EICON_SPRITE_ID ID, bool bAtlasSize = false, bool bCreate = true)
    {
        // Creates the slot first if needed. When bCreate is false and the slot is empty, nothing
        // is assigned, and a new id logs a warning.
        if (bCreate)
            CreateSprite(Type);
            
        SetSprite(ref m_SpriteIdList[(int)Type], ID, m_SpriteList[(int)Type], bAtlasSize);
    }

    //Sprite ALL On,Off
    public void SetSpriteActive(bool bActive)
    {
        // Empty slots are ignored by GameObjectActive.
        for (int Index = 0; Index < m_SpriteList.Length; ++Index)
        {
            GameObjectActive(m_SpriteList[Index], bActive);
        }
    }

    public void SetSpriteActive(ESPRITE Type, bool bActive)
    {
        GameObjectActive(m_SpriteList[(int)Type], bActive);
    }

    public void SetBackActive(bool bActive)
    {
        if ( m_Background != null )
            GameObjectActive(m_Background, bActive);

        if (m_Background_2D != null)
            GameObjectActive(m_Background_2D, bActive);
    }

    /// <summary>
    /// Adds a UILabel child with a shadow and ResizeFreely overflow, so the label grows to fit its
    /// text and its pivot decides which way the text extends from its position. Returns null
    /// without adding anything when m_Font is unset.
    /// </summary>
    UILabel CreateLabel(string Name, Font LabelFont, int FontSize, int Depth, UIWidget.Pivot Pivot)
    {
        if (m_Font == null)
        {
            Debug.LogWarning("m_Font Null");
            return null;
        }

        UILabel GoLabel = NGUITools.AddWidget<UILabel>(gameObject);
        if (GoLabel != null)
        {
            GoLabel.gameObject.name = Name;
            GoLabel.trueTypeFont = LabelFont;
            GoLabel.fontStyle = FontStyle.Normal;
            GoLabel.fontSize = FontSize;
            GoLabel.alignment = NGUIText.Alignment.Automatic;
            GoLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            GoLabel.effectStyle = UILabel.Effect.Shadow;
            GoLabel.effectColor = Color.black;

            GoLabel.depth = Depth;
            GoLabel.pivot = Pivot;
        }

        return GoLabel;
    }

    /// <summary>
    /// Creates the label for a slot once and places it from m_Width and m_Height at depth m_Depth +
    /// 2, above the corner sprites. A slot that already holds a label, whether created here or set
    /// through SetMatchingLabel, is left as it is.
    /// </summary>
    public void Createlabel(ELABEL Type, int FontSize = 22)
    {
        if ((int)Type >= (int)ELABEL.Max )
        {
            Debug.LogWarning("Createlabel NotLabel....");
            return;
        }

        if ( m_LabelList[(int)Type] != null )
        {
            return;
        }

        switch (Type)
        {
            case ELABEL.TopLeft:
                m_LabelList[(int)Type] = CreateLabel(GlobalUtill.IconLabelName[(int)Type], m_Font, FontSize, m_Depth + 2, UIWidget.Pivot.TopLeft);
                if ( m_LabelList[(int)Type] == null)
                {
                    return;
                }

                m_LabelList[(int)Type].transform.localPosition = new Vector3(5, -5);
                break;

            case ELABEL.TopRight:
                // The top-right pivot at x = m_Width - 5 makes the text grow leftward from 5 px
                // inside the right edge; at width 80 that is x 75.
                m_LabelList[(int)Type] = CreateLabel(GlobalUtill.IconLabelName[(int)Type], m_Font, FontSize, m_Depth + 2, UIWidget.Pivot.TopRight);
                if (m_LabelList[(int)Type] == null)
                {
                    return;
                }

                m_LabelList[(int)Type].transform.localPosition = new Vector3(m_Width - 5, -5);
                break;

            case ELABEL.BottomLeft:
                m_LabelList[(int)Type] = CreateLabel(GlobalUtill.IconLabelName[(int)Type], m_Font, FontSize, m_Depth + 2, UIWidget.Pivot.Center);
                if (m_LabelList[(int)Type] == null)
                {
                    return;
                }
                
                // Centered at x 15 and y -(m_Height - 12), which is -68 for an 80 px icon.
                m_LabelList[(int)Type].transform.localPosition = new Vector3(15, (m_Height - 12) * -1 );
                break;

            case ELABEL.BottomRight:
                m_LabelList[(int)Type] = CreateLabel(GlobalUtill.IconLabelName[(int)Type], m_Font, FontSize, m_Depth + 2, UIWidget.Pivot.TopRight);
                if (m_LabelList[(int)Type] == null)
                {
                    return;
                }

                // At 80x80 this puts the label's top-right corner at (75, -58).
                m_LabelList[(int)Type].transform.localPosition = new Vector3(m_Width - 5, (m_Height - 22) * -1);
                break;

            case ELABEL.Center:
                m_LabelList[(int)Type] = CreateLabel(GlobalUtill.IconLabelName[(int)Type], m_Font, FontSize, m_Depth + 2, UIWidget.Pivot.Center);
                if (m_LabelList[(int)Type] == null)
                {
                    return;
                }

                // At 80x80 the label is centered at (40, -40), the middle of the icon.
                m_LabelList[(int)Type].transform.localPosition = new Vector3(m_Width / 2f, (m_Height / 2f) * -1);
                break;
            default:
                Debug.LogWarning("NotLabel....");
                break;
        }
    }

    /// <summary>
    /// Puts an existing label, such as one laid out in the scene, into the slot. From then on
    /// SetLabelText, SetColor, SetSize and SetDepth act on it, and Createlabel will not replace it.
    /// </summary>
    public void SetMatchingLabel(ELABEL Type, UILabel MatchingLabel)
    {
        if ((int)Type >= (int)ELABEL.Max )
        {
            Debug.LogWarning("SetMatchingLabel NotLabel....");
            return;
        }

        m_LabelList[(int)Type] = MatchingLabel;
    }

    void SetWidgetPos(UIWidget UW, Vector3 Pos, UIWidget.Pivot Pivot)
    {
        if ( UW != null )
        {
            UW.pivot = Pivot;
            UW.transform.localPosition = Pos;
        }
    }

    /// <summary>
    /// Null or empty text hides the label and clears it, while any other text shows it, so the text
    /// alone controls visibility.
    /// </summary>
    protected void SetLabelText(UILabel Label, string Text)
    {
        if( Label != null )
        {
            //공백일때 On, Off
            if( string.IsNullOrEmpty(Text))
            {
                if (Label.gameObject.activeSelf)
                    Label.gameObject.SetActive(false);

                Label.text = string.Empty;
            }
            else
            {
                if (!Label.gameObject.activeSelf)
                    Label.gameObject.SetActive(true);

                Label.text = Text;
            }
        }
    }

    public void SetLabelText(ELABEL Type, string Text)
    {
        if ((int)Type >= (int)ELABEL.Max)
        {
            Debug.LogWarning("SetLabelText NotLabel....");
            return;
        }

        // Only non-empty text creates a label; clearing a slot that has no label does nothing.
        if (!string.IsNullOrEmpty(Text))
        {
            Createlabel(Type, m_FontSize);
        }
        SetLabelText(m_LabelList[(int)Type], Text);
    }

    /// <summary>
    /// Passing null or an empty string hides every existing label.
    /// </summary>
    public void SetLabelTextAll(string Text)
    {
        for ( int Index = 0; Index < m_LabelList.Length; ++Index)
        {
            SetLabelText(m_LabelList[Index], Text );
        }
    }

    public void SetLabelActive(bool bActive)
    {
        for (int Index = 0; Index < m_LabelList.Length; ++Index)
        {
            GameObjectActive(m_LabelList[Index], bActive);
        }
    }

    public void SetLabelActive(ELABEL Type, bool bActive)
    {
        if ((int)Type >= (int)ELABEL.Max)
        {
            Debug.LogWarning("SetLabelActive NotLabel....");
            return;
        }

        GameObjectActive(m_LabelList[(int)Type], bActive);
    }

    public void SetLabelPos(ELABEL Type, Vector3 Pos, UIWidget.Pivot Pivot)
    {
        if ((int)Type >= (int)ELABEL.Max)
        {
            Debug.LogWarning("SetLabelPos NotLabel....");
            return;
        }
        SetWidgetPos(m_LabelList[(int)Type], Pos, Pivot);
    }

    //SetSize
    public virtual void SetSize(int Width, int Height)
    {
        // Stores the new size, resizes the BoxCollider to the icon's area with its center at
        // (Width/2, -Height/2), and repositions the widgets that exist; for 100x100 the center is
        // (50, -50).
        m_Width = Width; m_Height = Height;
        BoxCollider Box = gameObject.GetComponent<BoxCollider>();
        Box.size = new Vector3(Width, Height, 0);
        Box.center = new Vector3(Width / 2f, Height / 2f * -1, 0);

        if (m_Background != null)
        {
            m_Background.width = m_Width;
            m_Background.height = m_Height;
            m_Background.transform.localPosition = Vector3.zero;
        }

        if (m_Background_2D != null)
        {
            m_Background_2D.width = m_Width;
            m_Background_2D.height = m_Height;
            m_Background_2D.transform.localPosition = Vector3.zero;
        }

        // The center sprites are set to exactly the icon size at the origin.
        if (m_SpriteList[(int)ESPRITE.Center_0] != null)
        {
            m_SpriteList[(int)ESPRITE.Center_0].width = m_Width;
            m_SpriteList[(int)ESPRITE.Center_0].height = m_Height;
            m_SpriteList[(int)ESPRITE.Center_0].transform.localPosition = Vector3.zero;
        }

        if (m_SpriteList[(int)ESPRITE.Center_1] != null)
        {
            m_SpriteList[(int)ESPRITE.Center_1].width = m_Width;
            m_SpriteList[(int)ESPRITE.Center_1].height = m_Height;
            m_SpriteList[(int)ESPRITE.Center_1].transform.localPosition = Vector3.zero;
        }
        if (m_SpriteList[(int)ESPRITE.Center_2] != null)
        {
            m_SpriteList[(int)ESPRITE.Center_2].width = m_Width;
            m_SpriteList[(int)ESPRITE.Center_2].height = m_Height;
            m_SpriteList[(int)ESPRITE.Center_2].transform.localPosition = Vector3.zero;
        }

        // Corner sprites keep m_SubSize and only move; at 100x100 with size 30, the bottom-right
        // one goes to (70, -70).
        if (m_SpriteList[(int)ESPRITE.TopLeft] != null)
        {
            m_SpriteList[(int)ESPRITE.TopLeft].transform.localPosition = Vector3.zero;
        }

        if (m_SpriteList[(int)ESPRITE.TopRight] != null)
        {
            m_SpriteList[(int)ESPRITE.TopRight].transform.localPosition = new Vector3(m_Width - m_SubSize, 0);
        }

        if (m_SpriteList[(int)ESPRITE.BottomLeft] != null)
        {
            m_SpriteList[(int)ESPRITE.BottomLeft].transform.localPosition = new Vector3(0,  (m_Height - m_SubSize) * -1 );
        }

        if (m_SpriteList[(int)ESPRITE.BottomRight] != null)
        {
            m_SpriteList[(int)ESPRITE.BottomRight].transform.localPosition = new Vector3(m_Width - m_SubSize, (m_Height - m_SubSize) * -1 );
        }

        // Labels move to fixed offsets from the edges; at 100x100 the bottom-right label goes to
        // (95, -80).
        if (m_LabelList[(int)ELABEL.TopLeft])
        {
            m_LabelList[(int)ELABEL.TopLeft].transform.localPosition = new Vector3(5, -5);
        }
        if (m_LabelList[(int)ELABEL.TopRight])
        {
            m_LabelList[(int)ELABEL.TopRight].transform.localPosition = new Vector3(m_Width - 5, -5);
        }
        if (m_LabelList[(int)ELABEL.BottomLeft])
        {
            m_LabelList[(int)ELABEL.BottomLeft].transform.localPosition = new Vector3(8, (m_Height - 20) * -1);
        }
        if (m_LabelList[(int)ELABEL.BottomRight])
        {
            m_LabelList[(int)ELABEL.BottomRight].transform.localPosition = new Vector3(m_Width - 5, (m_Height - 20) * -1);
        }
        if (m_LabelList[(int)ELABEL.Center])
        {
            m_LabelList[(int)ELABEL.Center].transform.localPosition = new Vector3(m_Width / 2f, (m_Height / 2f) * -1);
        }
    }

    /// <summary>
    /// Stores the new base depth for widgets created later and reapplies the creation offsets to
    /// existing ones: backgrounds at depth, Center_0 +10, Center_1 +11, Center_2 -1, corner sprites
    /// +1 and labels +2.
    /// </summary>
    public void SetDepth(int depth)
    {
        m_Depth = depth;
        if (m_Background != null)
            m_Background.depth = depth;

        if (m_Background_2D != null)
            m_Background_2D.depth = depth;

        if (m_SpriteList[(int)ESPRITE.Center_0] != null)
            m_SpriteList[(int)ESPRITE.Center_0].depth = depth + 10;

        if (m_SpriteList[(int)ESPRITE.Center_1] != null)
            m_SpriteList[(int)ESPRITE.Center_1].depth = depth + 11;

        if (m_SpriteList[(int)ESPRITE.Center_2] != null)
            m_SpriteList[(int)ESPRITE.Center_2].depth = depth - 1;

        if (m_SpriteList[(int)ESPRITE.TopLeft] != null)
            m_SpriteList[(int)ESPRITE.TopLeft].depth = depth + 1;

        if (m_SpriteList[(int)ESPRITE.TopRight] != null)
            m_SpriteList[(int)ESPRITE.TopRight].depth = depth + 1;

        if (m_SpriteList[(int)ESPRITE.BottomLeft] != null)
            m_SpriteList[(int)ESPRITE.BottomLeft].depth = depth + 1;

        if (m_SpriteList[(int)ESPRITE.BottomRight] != null)
            m_SpriteList[(int)ESPRITE.BottomRight].depth = depth + 1;

        if (m_LabelList[(int)ELABEL.TopLeft])
            m_LabelList[(int)ELABEL.TopLeft].depth = depth + 2;

        if (m_LabelList[(int)ELABEL.TopRight])
            m_LabelList[(int)ELABEL.TopRight].depth = depth + 2;

        if (m_LabelList[(int)ELABEL.BottomLeft])
            m_LabelList[(int)ELABEL.BottomLeft].depth = depth + 2;

        if (m_LabelList[(int)ELABEL.BottomRight])
            m_LabelList[(int)ELABEL.BottomRight].depth = depth + 2;

        if (m_LabelList[(int)ELABEL.Center])
            m_LabelList[(int)ELABEL.Center].depth = depth + 2;
    }
}
