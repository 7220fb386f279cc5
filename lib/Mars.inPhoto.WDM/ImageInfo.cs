using Mars.Common.Interfaces;

namespace Mars.inPhoto.WDM
{
    /// <summary>
    /// Sent with each frame; a WDM frame carries nothing more.
    /// </summary>
    public class ImageInfo : ImageInfoBase
    {
    }
}
