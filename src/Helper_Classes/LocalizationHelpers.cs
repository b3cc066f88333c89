using System;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WPFLocalizeExtension.Engine;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Sets texts in the interface language (LocalizeDictionary's Culture): each one follows a
    /// key of the program's resources. A key the resources lack leaves the text as it was given.
    /// </summary>
    public static class LocalizationHelpers
    {
        /// <summary>
        /// Sets the element's tool tip to the text of the key among the resources of the named
        /// assembly. An assembly or key not found leaves the tool tip as it is.
        /// </summary>
        public static void BindLocalizedStringToObject(FrameworkElement element, string key, string assemblyName)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (assembly == null || assembly.GetManifestResourceInfo(assemblyName + ".Properties.Resources.resources") == null)
                return;
            var resources = new ResourceManager(assemblyName + ".Properties.Resources", assembly);
            string text = resources.GetString(key, LocalizeDictionary.Instance.Culture);
            if (text != null)
                element.ToolTip = text;
        }

        /// <summary>
        /// Sets the command's text to the resource <paramref name="key"/>. The group names where
        /// the key belongs (a menu group, an assembly); the program's strings all live in
        /// Properties.Resources.
        /// </summary>
        public static void BindLocalizedStringToObject(this CommandViewModel command, string key, string group)
        {
            var text = new LocalizedText(key);
            if (text.Value != null)
                command.Text = text.Value;
        }

        /// <summary>
        /// Binds the menu item's header to the resource <paramref name="key"/>.
        /// </summary>
        public static void BindLocalizedStringToObject(HeaderedItemsControl item, string key, BindingMode mode)
        {
            BindingOperations.SetBinding(item, HeaderedItemsControl.HeaderProperty, new Binding("Value") { Source = new LocalizedText(key), Mode = mode });
        }

        /// <summary>
        /// The resource string of a key in the interface language; null when there is none.
        /// </summary>
        private sealed class LocalizedText
        {
            private readonly string _key;

            public LocalizedText(string key)
            {
                _key = key;
            }

            public string Value
            {
                get { return Properties.Resources.ResourceManager.GetString(_key, LocalizeDictionary.Instance.Culture); }
            }
        }
    }
}
