using System;
using System.Windows.Markup;
using LORRIRIA.Properties;

namespace LORRIRIA
{
    /// <summary>
    /// Gives the text of a key of the program's resources in XAML, e.g.
    /// <c>{lorriria:ResLoc FirmwareUpgrade, l=Button_Content}</c>; <c>l</c> names the place the
    /// text is shown for the translators.
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public class ResLoc : MarkupExtension
    {
        public ResLoc(string key)
        {
            Key = key;
        }

        public string Key { get; set; }

        public string l { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Resources.ResourceManager.GetString(Key, Resources.Culture);
        }
    }
}
