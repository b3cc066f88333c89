using MTCommon;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A view model that shows dialogs through the window it is shown in.
    /// </summary>
    public abstract class ViewModelViewServiceBase : NotifyPropertyChangedBase
    {
        protected ViewModelViewServiceBase(ViewService viewService)
        {
            ViewService = viewService;
        }

        protected ViewService ViewService { get; }
    }
}
