using System.Windows.Controls;
using VelleNix;
using VelleNix.Cloud;

namespace LORRIRIA.PreferenceUI
{   
    /// <summary>
    /// Contains the logged in details for a user
    /// </summary>
    public partial class MTCloudLoginDetails : UserControl
    {
        #region Constructors

        /// <summary>
        /// Create an instance of the <see cref="MTCloudLoginDetails"/> class.
        /// </summary>
        public MTCloudLoginDetails()
        {
            // The bindings need a data context that exposes Connected, Username, HighestClaim and
            // AvailableInstruments; it is not set here.
            InitializeComponent();
        }
        #endregion
    }
}
