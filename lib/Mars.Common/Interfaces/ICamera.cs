/*
 * Declares the event signatures of a camera that plays frames, generic over its camera-info and
 * image-info types. Each handler receives the camera as sender. Subscribers learn when playing
 * starts, get each frame with its image info, and get a finish notice carrying an error or null.
 */
using System;
using System.Drawing;

namespace Mars.Common.Interfaces
{
    public delegate void CameraEventHandler<TCameraInfo, TImageInfo>(ICamera<TCameraInfo, TImageInfo> sender)
        where TCameraInfo : ICameraInfo
        where TImageInfo : ImageInfoBase;

    /// <summary>
    /// A null error means playing stopped normally.
    /// </summary>
    public delegate void PlayingFinishedEventHandler<TCameraInfo, TImageInfo>(ICamera<TCameraInfo, TImageInfo> sender, Exception error)
        where TCameraInfo : ICameraInfo
        where TImageInfo : ImageInfoBase;

    public delegate void NewFrameEventHandler<TCameraInfo, TImageInfo>(ICamera<TCameraInfo, TImageInfo> sender, Bitmap frame, TImageInfo info)
        where TCameraInfo : ICameraInfo
        where TImageInfo : ImageInfoBase;

    /// <summary>
    /// A camera that plays frames.
    /// </summary>
    public interface ICamera<TCameraInfo, TImageInfo>
        where TCameraInfo : ICameraInfo
        where TImageInfo : ImageInfoBase
    {
        event CameraEventHandler<TCameraInfo, TImageInfo> PlayingStarted;

        event PlayingFinishedEventHandler<TCameraInfo, TImageInfo> PlayingFinished;

        event NewFrameEventHandler<TCameraInfo, TImageInfo> NewFrame;

        bool IsRunning { get; }

        string DisplayName { get; }
    }
}
