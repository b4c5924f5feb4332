/*
 * Shows item details on the base icon: a count bottom-right, an enhancement level top-right, a
 * reforge value with its sprite bottom-left, and check and select overlays. Each setter shows its
 * widgets for a positive or true value and hides them otherwise, and Reset hides them all.
 */
using UnityEngine;

//2D  아이템 UI
public class CIcon2D : CBaseIcon
{
    /// <summary>
    /// Composite format for the count; the default n0 adds group separators for the current
    /// culture, as in 1,234.
    /// </summary>
    protected string m_CountString = "{0:n0}";
    bool m_bCountShowOne = false;
    public override object Data
    {
        get { return m_Data; }
        set
        {
            m_Data = value;
        }
    }

    public void SetCountStringFormat( string str )
    {
        m_CountString = str;
    }

    public void SetCountShowOne( bool bCountShowOne )
    {
        m_bCountShowOne = bCountShowOne;
    }

    public virtual void SetCountText(string Text)
    {
        SetLabelText(ELABEL.BottomRight, Text); 
    }

    //갯수 ON
    public void SetCount(uint Count)
    {
        // By default a count of 2 or more is shown and 1 hides the label; with m_bCountShowOne
        // set, 1 is shown too, and 0 always hides it.
        int CheckCount = m_bCountShowOne == false ? 1 : 0;
        if ( Count > CheckCount )
            SetCountText(string.Format(m_CountString, Count));
        else
            SetLabelActive(ELABEL.BottomRight, false);
    }

    //강화
    public void SetEnhanced(uint Count)
    {
        if ( Count > 0 )
        {
            SetLabelText(ELABEL.TopRight, string.Format("+{0:n0}", Count));
        }
        else
        {
            SetLabelActive(ELABEL.TopRight, false);
        }        
    }
    
    //재련
    public void SetReforge(uint Reforge)
    {
        if( Reforge > 0)
        {
            SetSprite(ESPRITE.BottomLeft, EICON_SPRITE_ID.Reforge);
            SetSpriteActive(ESPRITE.BottomLeft, true);
            SetLabelText(ELABEL.BottomLeft, string.Format("{0:n0}", Reforge));
        }
        else
        {
            SetSpriteActive(ESPRITE.BottomLeft, false);
            SetLabelActive(ELABEL.BottomLeft, false);
        }
    }

    public void SetCheck(bool bActive)
    {
        if ( bActive )
        {
            // The sprite is assigned only when shown; hiding leaves the last one in place.
            SetSprite(ESPRITE.Center_1, EICON_SPRITE_ID.Check);
        }

        SetSpriteActive(ESPRITE.Center_1, bActive);
    }

    //선택
    public void SetSelect(bool bActive)
    {
        if (bActive)
        {
            SetSprite(ESPRITE.Center_0, EICON_SPRITE_ID.Select);
        }

        SetSpriteActive(ESPRITE.Center_0, bActive);
    }

    public void Reset(bool bBackSprite = false)
    {
        if ( bBackSprite )
            SetDefaultSprite();

        SetSpriteActive(false);
        SetLabelActive(false);
        SetLabelTextAll(null);
    }
}
