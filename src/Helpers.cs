using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace LORRIRIA
{
    /// <summary>
    /// Shared helpers of the program.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// The maker's network domain.
        /// </summary>
        private const string MakerDomain = "vellenix.com";

        /// <summary>
        /// The program's data folder, shared by all the computer's users.
        /// </summary>
        public static string DataFolder { get; } = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LORRIRIA");

        /// <summary>
        /// Whether this computer is in the maker's network.
        /// </summary>
        public static bool IsNetworkInternal
        {
            get
            {
                string domain = IPGlobalProperties.GetIPGlobalProperties().DomainName ?? string.Empty;
                return domain.Equals(MakerDomain, StringComparison.OrdinalIgnoreCase) || domain.EndsWith("." + MakerDomain, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Reads a value under HKEY_LOCAL_MACHINE; false when the key or value is missing, can't
        /// be read or is of another type.
        /// </summary>
        public static bool TryGetHKLMValue<T>(string keyPath, string valueName, out T value)
        {
            value = default(T);
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    object read = key == null ? null : key.GetValue(valueName);
                    if (!(read is T))
                        return false;
                    value = (T)read;
                    return true;
                }
            }
            catch (Exception ex) when (!VelleNix.Utils.IsCriticalException(ex))
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the address in the user's web browser.
        /// </summary>
        public static void OpenBrowser(string url)
        {
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>The element's parent: in the visual tree, or else in the logical tree.</summary>
        public static DependencyObject GetParentObject(DependencyObject element)
        {
            return element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }

        /// <summary>
        /// The nearest element of the type that holds the element, or null.
        /// </summary>
        public static T FindParent<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = element;
            do
            {
                parent = GetParentObject(parent);
            }
            while (parent != null && !(parent is T));
            return (T)parent;
        }

        /// <summary>
        /// The first element of the type inside the element's visual tree, or null.
        /// </summary>
        public static T FindChild<T>(this DependencyObject element) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                T found = child as T ?? child.FindChild<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The image of the icon file whose size is nearest <paramref name="size"/> pixels.
        /// </summary>
        public static ImageSource GetAutoSizeIcon(Uri uri, int size)
        {
            var decoder = BitmapDecoder.Create(uri, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            return decoder.Frames.OrderBy(a => Math.Abs(a.PixelWidth - size)).First();
        }

        /// <summary>
        /// The date format of dates shown without their time: the user's short date pattern.
        /// </summary>
        public static string GetShortDateFormat()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }

        /// <summary>
        /// The format of a time of day without seconds: the user's short time pattern.
        /// </summary>
        public static string GetShortTimeFormat()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
        }

        /// <summary>
        /// The format of a time of day, with seconds: the user's long time pattern.
        /// </summary>
        public static string GetTimeFormat()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
        }

        /// <summary>
        /// The format of a date with its time.
        /// </summary>
        public static string GetDateTimeFormat()
        {
            return GetShortDateFormat() + " " + GetTimeFormat();
        }

        /// <summary>
        /// Whether the functions meant for service staff are offered.
        /// </summary>
        public static bool IsAdvancedModeEnabled
        {
            get { return LORRIRIA.Properties.Settings.Default.AdvancedMode; }
        }
    }
}
