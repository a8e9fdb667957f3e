namespace Old_Space
{
    /// <summary>
    /// Describes the transition state of a screen.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn = 0,
        Active = 1,
        TransitionOff = 2,
        Hidden = 3,
    }
}
