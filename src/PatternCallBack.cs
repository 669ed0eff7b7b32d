/// <summary>
/// Callback kept by ToCreatePatternMeta and invoked by LevelManager.UpdatePatternCreate.
/// </summary>
public delegate void PatternCallBack();
