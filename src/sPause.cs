/// <summary>
/// Lists the actions a PauseMenu button can carry in its btn field.
/// </summary>
public enum sPause { Mainmenu, Replay, Pause, Resume, Next }
