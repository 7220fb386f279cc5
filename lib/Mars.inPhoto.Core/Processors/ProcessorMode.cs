namespace Mars.inPhoto.Core.Processors
{
    /// <summary>
    /// Which images a processor works on: the live preview frames or the captured shot.
    /// </summary>
    public enum ProcessorMode
    {
        PreviewOnly,
        ShotOnly
    }

    public enum Rotation
    {
        None,
        Rotate90,
        Rotate180,
        Rotate270
    }

    public enum ImageProcessingMode
    {
        Automatic,
        Manual
    }
}
