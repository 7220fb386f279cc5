namespace Mars.inPhoto.Core.Protection
{
    /// <summary>
    /// The stored (encoded) lock password; it is saved as soon as it is set.
    /// </summary>
    public static class LockData
    {
        public static string Password
        {
            get { return Properties.Settings.Default.LockPassword; }
            set
            {
                Properties.Settings.Default.LockPassword = value;
                Properties.Settings.Default.Save();
            }
        }
    }
}
