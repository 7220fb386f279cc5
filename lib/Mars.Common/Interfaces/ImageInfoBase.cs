namespace Mars.Common.Interfaces
{
    /// <summary>
    /// Base of the per-frame information a camera sends with each frame.
    /// </summary>
    public class ImageInfoBase
    {
    }
}
