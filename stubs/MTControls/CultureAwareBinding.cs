// Stand-in for MTControls.CultureAwareBinding (the maker's control library, not available): a
// binding that formats in the interface language.
using System.Windows.Data;
using System.Globalization;

namespace MTControls
{
    public class CultureAwareBinding : Binding
    {
        public CultureAwareBinding(string path)
            : base(path)
        {
            ConverterCulture = CultureInfo.CurrentCulture;
        }
    }
}
