using System;
using System.Configuration;
using System.IO;
using Microsoft.Win32;

namespace Mars.Common
{
    public enum DeviceType
    {
        Dslr
    }

    public enum ProductType
    {
        Basic
    }

    /// <summary>
    /// Names and versions of the running program, set once at start.
    /// </summary>
    public static class AppInfo
    {
        public static string Name { get; private set; }

        public static string ProductName { get; private set; }

        public static string Version { get; private set; }

        public static string[] ConfigFiles { get; private set; } = new string[0];

        /// <summary>
        /// An address made absolute: a relative one is relative to the program's folder.
        /// </summary>
        public static Uri ResolveUrl(string url)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            return new Uri(new Uri(folder + Path.DirectorySeparatorChar), url);
        }

        public static string TempDir
        {
            get { return Path.Combine(Path.GetTempPath(), Name ?? "Mars"); }
        }

        public static void Init(string name, string version, DeviceType deviceType, ProductType productType, string[] configFiles)
        {
            Name = name;
            ProductName = name;
            Version = version;
            ConfigFiles = configFiles ?? new string[0];
        }

        /// <summary>
        /// The appSettings value "ProductName" of the program's .config replaces the product name.
        /// </summary>
        public static void LoadPersonalizeStrings()
        {
            string productName = ConfigurationManager.AppSettings["ProductName"];
            if (!String.IsNullOrEmpty(productName))
                ProductName = productName;
        }

        /// <summary>
        /// Opens HKCU\Software\&lt;Name&gt; read-only; null when it is missing.
        /// </summary>
        public static RegistryKey OpenAppRootKey()
        {
            return Registry.CurrentUser.OpenSubKey(@"Software\" + Name, false);
        }
    }
}
