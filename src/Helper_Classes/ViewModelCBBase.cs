using MTCommon;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A view model that binds its commands when it is made.
    /// </summary>
    public abstract class ViewModelCBBase : NotifyPropertyChangedBase
    {
        protected ViewModelCBBase()
        {
            InitializeCommandBindings();
        }

        protected abstract void InitializeCommandBindings();
    }
}
