/// <summary>
/// Answer of a message box: true for yes/OK, false for no/back/timeout.
/// </summary>
public delegate void MsgBoxEvent(bool bYes);
