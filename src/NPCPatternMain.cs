/// <summary>
/// Body of a pattern registered with LevelManager.RegistAPattern; it runs once the foremost player
/// passes the pattern's trigger distance.
/// </summary>
public delegate void NPCPatternMain();
