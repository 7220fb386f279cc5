using Mars.Common.Logging;
using Stubs;

namespace Mars.inPhoto.Core.Protection
{
    /// <summary>
    /// The result of the activation service; its value is the process exit code.
    /// </summary>
    public enum ActivationServiceResult
    {
        Activated = 0,
        Refused = 1
    }

    /// <summary>
    /// Asks the licence server about this product. Only the server can end demo mode.
    /// </summary>
    public static class ActivationCheck
    {
        public static void Handle()
        {
            bool activated = LicenceServer.IsActivated(ProtectionStatus.AppCode);
            if (activated)
                ProtectionStatus.DemoMode = false;

            Log.InfoFormat("Activation check: {0}", activated ? "activated" : "demo mode");
        }

        public static ActivationServiceResult StartActivationService()
        {
            var result = (ActivationServiceResult) LicenceServer.RunService();
            Log.InfoFormat("Activation service: {0}", result);
            return result;
        }
    }
}
