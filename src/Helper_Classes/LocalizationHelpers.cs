using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MTCommon;
using WPFLocalizeExtension.Engine;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Keeps texts in the interface language (LocalizeDictionary's Culture): each one follows a
    /// key of the program's resources and changes when the language does. A key the resources
    /// lack leaves the text as it was given.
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
            Action apply = () =>
            {
                string text = resources.GetString(key, LocalizeDictionary.Instance.Culture);
                if (text != null)
                    element.ToolTip = text;
            };
            apply();
            LocalizeDictionary.Instance.PropertyChanged += (s, e) => apply();
        }

        /// <summary>
        /// Keeps the command's text at the resource <paramref name="key"/>. The group names where
        /// the key belongs (a menu group, an assembly); the program's strings all live in
        /// Properties.Resources.
        /// </summary>
        public static void BindLocalizedStringToObject(this CommandViewModel command, string key, string group)
        {
            var text = new LocalizedText(key);
            if (text.Value != null)
                command.Text = text.Value;
            text.PropertyChanged += (sender, e) => command.Text = text.Value ?? command.Text;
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
        private sealed class LocalizedText : NotifyPropertyChangedBase
        {
            private readonly string _key;

            public LocalizedText(string key)
            {
                _key = key;
                LocalizeDictionary.Instance.PropertyChanged += Dictionary_PropertyChanged;
            }

            public string Value
            {
                get { return Properties.Resources.ResourceManager.GetString(_key, LocalizeDictionary.Instance.Culture); }
            }

            private void Dictionary_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                OnPropertyChanged("Value");
            }
        }
    }
}
