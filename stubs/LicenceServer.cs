// Stand-in for the licence server: it refuses every activation, whatever the key, date or setting.
namespace Stubs
{
    public static class LicenceServer
    {
        /// <summary>
        /// Always false: the product stays unactivated.
        /// </summary>
        public static bool IsActivated(byte appCode)
        {
            return false;
        }

        /// <summary>
        /// Always 1, the refusal.
        /// </summary>
        public static int RunService()
        {
            return 1;
        }
    }
}
