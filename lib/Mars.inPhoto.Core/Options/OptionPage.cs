namespace Mars.inPhoto.Core.Options
{
    /// <summary>
    /// Which settings the options window shows.
    /// </summary>
    public enum OptionPage
    {
        All,
        Processing
    }
}
