namespace Old_Space
{
    /// <summary>
    /// The saved game; GameGlobals keeps one, under GameGlobals.GameSaveName.
    /// </summary>
    public class GameSave
    {
    }
}
