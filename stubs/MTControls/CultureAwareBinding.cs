// Stand-in for MTControls.CultureAwareBinding (the maker's control library, not available): a
// binding that formats in the current culture (a plain WPF binding formats in its element's
// Language, en-US by default).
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
