namespace Mars.inPhoto.Core
{
    /// <summary>
    /// What the window does with a capture, and whether it is about to end.
    /// </summary>
    public enum ApplicationMode
    {
        Normal,
        Twain,
        File,
        Exit
    }
}
