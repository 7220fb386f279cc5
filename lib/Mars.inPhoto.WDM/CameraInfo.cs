using Mars.Common.Interfaces;

namespace Mars.inPhoto.WDM
{
    /// <summary>
    /// A video device, known by its name.
    /// </summary>
    public class CameraInfo : ICameraInfo
    {
        public CameraInfo(string name)
        {
            DisplayName = name;
        }

        public string DisplayName { get; private set; }
    }
}
