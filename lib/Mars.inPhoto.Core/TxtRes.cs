namespace Mars.inPhoto.Core
{
    /// <summary>
    /// The demo-mode texts, kept with the library's other strings in Properties/Resources.resx.
    /// </summary>
    public static class TxtRes
    {
        public static string DemoMode
        {
            get { return Properties.Resources.DemoMode; }
        }

        /// <summary>
        /// A format: {0} is the product name.
        /// </summary>
        public static string DemoText
        {
            get { return Properties.Resources.DemoText; }
        }
    }
}
