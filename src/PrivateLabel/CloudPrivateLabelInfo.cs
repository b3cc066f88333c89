using System;
using System.Windows.Controls;

namespace LORRIRIA.PrivateLabel
{
    /// <summary>
    /// Object containing cloud labeling information
    /// </summary>
    public sealed class CloudPrivateLabelInfo
    {
        /// <summary>
        /// All values are fixed at construction, so one instance always gives the same links, icons
        /// and control types.
        /// </summary>
        private readonly bool _hasCloudService;
        private readonly bool _canDownloadData;
        private readonly string _baseUrl;
        private readonly string _signupUrl;
        private readonly string _forgotPasswordUrl;
        private readonly string _summaryUrl;
        private readonly string _learnMoreUrl;
        private readonly string _accountUrl;

        private readonly string _addDeviceIconPathLarge;
        private readonly string _addDeviceIconPathSmall;
        private readonly string _removeDeviceIconPathLarge;
        private readonly string _removeDeviceIconPathSmall;
        private readonly string _viewCloudIconPathLarge;
        private readonly string _viewCloudIconPathSmall;
        private readonly string _cloudDownloadIconPathLarge;
        private readonly string _cloudDownloadIconPathSmall;
        private readonly string _cloudDisabledIconPath;
        private readonly string _cloudEnabledIconPath;
        private readonly string _cloudHeaderLogoPath;

        private readonly Type _loggedOutDetailsControlType;
        private readonly Type _loggedInDetailsControlType;

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudPrivateLabelInfo" /> class.
        /// </summary>
        /// <param name="hasService">Whether or not this instance has cloud service.</param>
        /// <param name="canDownloadData">Whether or not this instance can download data.</param>
        /// <param name="url">The base URL.</param>
        /// <param name="signupUrl">The signup URL.</param>
        /// <param name="forgotPasswordUrl">The forgot password URL.</param>
        /// <param name="summaryUrl">The summary URL.</param>
        /// <param name="learnMoreUrl">The learn more URL.</param>
        /// <param name="accountUrl">The account URL.</param>
        /// <param name="addDeviceIconPathLarge">The add device icon large.</param>
        /// <param name="addDeviceIconPathSmall">The add device icon small.</param>
        /// <param name="removeDeviceIconPathLarge">The remove device icon large.</param>
        /// <param name="removeDeviceIconPathSmall">The remove device icon small.</param>
        /// <param name="viewCloudIconPathLarge">The view cloud icon large.</param>
        /// <param name="viewCloudIconPathSmall">The view cloud icon small.</param>
        /// <param name="cloudDownloadPathLarge">The cloud download path large.</param>
        /// <param name="cloudDownloadPathSmall">The cloud download path small.</param>
        /// <param name="cloudDisabledIconPath">The cloud disabled icon path.</param>
        /// <param name="cloudEnabledIconPath">The cloud enabled icon path.</param>
        /// <param name="cloudHeaderLogoPath">The cloud header logo path.</param>
        /// <param name="loggedInDetailsControlType">Type of the logged in details control.</param>
        /// <param name="loggedOutDetailsControlType">Type of the logged out details control.</param>
        public CloudPrivateLabelInfo(bool hasService, bool canDownloadData, string url, string signupUrl, string forgotPasswordUrl, string summaryUrl, string learnMoreUrl, string accountUrl,
                                    string addDeviceIconPathLarge, string addDeviceIconPathSmall, string removeDeviceIconPathLarge, string removeDeviceIconPathSmall,
                                    string viewCloudIconPathLarge, string viewCloudIconPathSmall, string cloudDownloadPathLarge, string cloudDownloadPathSmall,
                                    string cloudDisabledIconPath, string cloudEnabledIconPath, string cloudHeaderLogoPath, Type loggedInDetailsControlType, Type loggedOutDetailsControlType)
        {
            // Arguments are stored without checks, so any URL or icon path may be null and callers
            // must allow for that.
            _hasCloudService = hasService;
            _canDownloadData = canDownloadData;
            _baseUrl = url;
            _signupUrl = signupUrl;
            _forgotPasswordUrl = forgotPasswordUrl;
            _summaryUrl = summaryUrl;
            _learnMoreUrl = learnMoreUrl;
            _accountUrl = accountUrl;
            _addDeviceIconPathLarge = addDeviceIconPathLarge;
            _addDeviceIconPathSmall = addDeviceIconPathSmall;
            _removeDeviceIconPathLarge = removeDeviceIconPathLarge;
            _removeDeviceIconPathSmall = removeDeviceIconPathSmall;
            _viewCloudIconPathLarge = viewCloudIconPathLarge;
            _viewCloudIconPathSmall = viewCloudIconPathSmall;
            // The download icon parameters are named without "Icon" but fill the download icon
            // fields.
            _cloudDownloadIconPathLarge = cloudDownloadPathLarge;
            _cloudDownloadIconPathSmall = cloudDownloadPathSmall;
            _cloudDisabledIconPath = cloudDisabledIconPath;
            _cloudEnabledIconPath = cloudEnabledIconPath;
            _cloudHeaderLogoPath = cloudHeaderLogoPath;
            // The constructor takes the logged in type before the logged out type, the reverse of
            // the field order, so callers must pass them in parameter order.
            _loggedInDetailsControlType = loggedInDetailsControlType;
            _loggedOutDetailsControlType = loggedOutDetailsControlType;
        }

        #region Public Members

        /// <summary>
        /// Gets a value indicating whether this instance has cloud service.
        /// </summary>
        /// <value>
        /// <c>true</c> if this <see cref="CloudPrivateLabelInfo"/> has cloud service; otherwise, <c>false</c>.
        /// </value>
        public bool HasCloudService { get { return _hasCloudService; } }

        /// <summary>
        /// Gets a value indicating whether this instance can download data.
        /// </summary>
        /// <value>
        /// <c>true</c> if this <see cref="CloudPrivateLabelInfo"/> can download data; otherwise, <c>false</c>.
        /// </value>
        public bool CanDownloadData { get { return (_hasCloudService ? _canDownloadData : false); } }

        /// <summary>
        /// Gets the base URL.
        /// </summary>
        /// <value>
        /// The base URL.
        /// </value>
        public string BaseUrl { get { return _baseUrl; } }

        /// <summary>
        /// Gets the signup URL.
        /// </summary>
        /// <value>
        /// The signup URL.
        /// </value>
        public string SignupUrl { get { return _signupUrl; } }

        /// <summary>
        /// Gets the forgot password URL.
        /// </summary>
        /// <value>
        /// The forgot password URL.
        /// </value>
        public string ForgotPasswordUrl { get { return _forgotPasswordUrl; } }

        /// <summary>
        /// Gets the summary URL.
        /// </summary>
        /// <value>
        /// The summary URL.
        /// </value>
        public string SummaryUrl { get { return _summaryUrl; } }

        /// <summary>
        /// Gets the learn more URL.
        /// </summary>
        /// <value>
        /// The learn more URL.
        /// </value>
        public string LearnMoreUrl { get { return _learnMoreUrl; } }

        /// <summary>
        /// Gets the account URL.
        /// </summary>
        /// <value>
        /// The account URL.
        /// </value>
        public string AccountUrl { get { return _accountUrl; } }

        /// <summary>
        /// Gets the large icon path for the add device button.
        /// </summary>
        /// <value>
        /// The add device icon large.
        /// </value>
        public string AddDeviceIconPathLarge { get { return _addDeviceIconPathLarge; } }

        /// <summary>
        /// Gets the small icon path for the add device button.
        /// </summary>
        /// <value>
        /// The add device icon small.
        /// </value>
        public string AddDeviceIconPathSmall { get { return _addDeviceIconPathSmall; } }

        /// <summary>
        /// Gets the large icon path for the remove device button.
        /// </summary>
        /// <value>
        /// The remove device icon large.
        /// </value>
        public string RemoveDeviceIconPathLarge { get { return _removeDeviceIconPathLarge; } }

        /// <summary>
        /// Gets the small icon path for the remove device button.
        /// </summary>
        /// <value>
        /// The remove device icon small.
        /// </value>
        public string RemoveDeviceIconPathSmall { get { return _removeDeviceIconPathSmall; } }

        /// <summary>
        /// Gets the large icon path for the view cloud button.
        /// </summary>
        /// <value>
        /// The view cloud icon large.
        /// </value>
        public string ViewCloudIconPathLarge { get { return _viewCloudIconPathLarge; } }

        /// <summary>
        /// Gets the small icon path for the view cloud button.
        /// </summary>
        /// <value>
        /// The view cloud icon small.
        /// </value>
        public string ViewCloudIconPathSmall { get { return _viewCloudIconPathSmall; } }

        /// <summary>
        /// Gets the large icon path for the cloud download button.
        /// </summary>
        /// <value>
        /// The cloud download icon large.
        /// </value>
        public string CloudDownloadIconPathLarge { get { return _cloudDownloadIconPathLarge; } }

        /// <summary>
        /// Gets the small icon path for the cloud download button.
        /// </summary>
        /// <value>
        /// The cloud download icon small.
        /// </value>
        public string CloudDownloadIconPathSmall { get { return _cloudDownloadIconPathSmall; } }

        /// <summary>
        /// Gets the small icon path for the cloud disabled logo.
        /// </summary>
        /// <value>
        /// The cloud disabled icon path.
        /// </value>
        public string CloudDisabledIconPath { get { return _cloudDisabledIconPath; } }

        /// <summary>
        /// Gets the small icon path for the cloud enabled logo.
        /// </summary>
        /// <value>
        /// The cloud enabled icon path.
        /// </value>
        public string CloudEnabledIconPath { get { return _cloudEnabledIconPath; } }

        /// <summary>
        /// Gets the cloud header logo path.
        /// </summary>
        /// <value>
        /// The cloud header logo path.
        /// </value>
        public string CloudHeaderLogoPath { get { return _cloudHeaderLogoPath; } }

        /// <summary>
        /// Every read makes a new control from the stored type, so callers should read it once and
        /// keep the result; it returns null when no type was given.
        /// </summary>
        public UserControl LoggedOutDetailsControl
        {
            get
            {
                if (_loggedOutDetailsControlType != null)
                {
                    // The type needs a public parameterless constructor and must derive from
                    // UserControl, or the create or the cast throws at read time.
                    return (UserControl)Activator.CreateInstance(_loggedOutDetailsControlType);
                }

                return null;
            }
        }

        /// <summary>
        /// Like LoggedOutDetailsControl, each read builds a new control, and it is null when no
        /// type was supplied.
        /// </summary>
        public UserControl LoggedInDetailsControl
        {
            get
            {
                if (_loggedInDetailsControlType != null)
                {
                    return (UserControl)Activator.CreateInstance(_loggedInDetailsControlType);
                }

                return null;
            }
        }

        #endregion Public Members
    }
}
