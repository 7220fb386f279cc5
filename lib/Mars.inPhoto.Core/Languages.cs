using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Mars.inPhoto.Core
{
    /// <summary>
    /// The user interface languages: English plus each culture folder beside the program that
    /// holds satellite resources.
    /// </summary>
    public static class Languages
    {
        private static readonly List<string> list = new List<string>();
        private static string selectedId = "en";

        public static void LoadList()
        {
            list.Clear();
            list.Add("en");

            string[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Select(c => c.Name)
                .ToArray();
            foreach (string folder in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
            {
                string name = Path.GetFileName(folder);
                if (list.Contains(name) || !cultures.Contains(name, StringComparer.OrdinalIgnoreCase))
                    continue;

                if (Directory.GetFiles(folder, "*.resources.dll").Length > 0)
                    list.Add(name);
            }
        }

        /// <summary>
        /// Setting a culture name that is in the list makes it the UI culture; other values are
        /// ignored.
        /// </summary>
        public static string SelectedId
        {
            get { return selectedId; }
            set
            {
                if (!list.Contains(value))
                    return;

                selectedId = value;
                CultureInfo culture = CultureInfo.GetCultureInfo(value);
                Thread.CurrentThread.CurrentUICulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
            }
        }
    }
}
