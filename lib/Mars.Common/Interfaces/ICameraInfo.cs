/*
 * Names a camera as it is shown to the user.
 */
namespace Mars.Common.Interfaces
{
    public interface ICameraInfo
    {
        string DisplayName { get; }
    }
}
