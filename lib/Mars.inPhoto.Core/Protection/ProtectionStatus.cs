namespace Mars.inPhoto.Core.Protection
{
    /// <summary>
    /// The licence state of the running program. It starts in demo mode; only a successful
    /// activation check ends it.
    /// </summary>
    public static class ProtectionStatus
    {
        public static bool DemoMode { get; set; } = true;

        public static byte AppCode { get; set; }
    }
}
