using System;
using System.Linq;
using System.Resources;
using System.Windows;
using WPFLocalizeExtension.Engine;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Gives objects their texts in the interface language: a menu entry its text, an element its
    /// tool tip; again whenever the language changes.
    /// </summary>
    public static class LocalizationHelpers
    {
        /// <summary>
        /// Sets the object's text to the text of the key among the resources of the named
        /// assembly. An assembly or key not found leaves the object's text as it is.
        /// </summary>
        public static void BindLocalizedStringToObject(object target, string key, string assemblyName)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (assembly == null || assembly.GetManifestResourceInfo(assemblyName + ".Properties.Resources.resources") == null)
                return;
            var resources = new ResourceManager(assemblyName + ".Properties.Resources", assembly);
            Action apply = () =>
            {
                string text = resources.GetString(key, LocalizeDictionary.Instance.Culture);
                if (text == null)
                    return;
                var command = target as CommandViewModel;
                if (command != null)
                    command.Text = text;
                var element = target as FrameworkElement;
                if (element != null)
                    element.ToolTip = text;
            };
            apply();
            LocalizeDictionary.Instance.PropertyChanged += (s, e) => apply();
        }
    }
}
