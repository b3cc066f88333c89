using MTCommon;

namespace LORRIRIA.PreferenceUI
{
    /// <summary>
    /// A page of the preferences: it loads the settings it shows and saves the user's changes.
    /// </summary>
    public abstract class PrefsVM : NotifyPropertyChangedBase
    {
        public abstract void SaveChanges();

        public abstract void LoadSettings();
    }
}
