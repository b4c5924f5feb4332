/// <summary>
/// CMsgBox shows the OK button only for STYLE_ONE_BUTTON, Yes and No for any other style.
/// </summary>
public enum EMSG_BOX_STYLE
{
    STYLE_ONE_BUTTON,
    YES_NO,

    OK = STYLE_ONE_BUTTON,
    OK_ONLY = STYLE_ONE_BUTTON,
    EMSGBOX_STYLE_OK = STYLE_ONE_BUTTON,
    EM_OK = STYLE_ONE_BUTTON,
    BTN_CLOSE = STYLE_ONE_BUTTON,
    YesNo = YES_NO,
    DECISION = YES_NO,
    EM_YESNO = YES_NO,
    MBOX_Y_N = YES_NO,
    MB_YESNO = YES_NO,
    MB_OKCANLE = YES_NO,
}
