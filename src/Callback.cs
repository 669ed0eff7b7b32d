/// <summary>
/// Parameterless callback of a level design: BaseLevelDesign.RegistAPattern takes it and hands it
/// on to LevelManager as an NPCPatternMain.
/// </summary>
public delegate void Callback();
