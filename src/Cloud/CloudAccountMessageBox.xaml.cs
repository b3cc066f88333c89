/*
 * Pairs an empty window class with a view model that carries a fixed title, message and link text
 * for display. The view model also offers two commands: one passes the given url to
 * Helpers.OpenBrowser, and the other calls Close on its view service with true.
 */
using LORRIRIA.Helper_Classes;
using MTControls;
using MTControls.Helpers;
using System;
using System.Windows;
using System.Windows.Forms;

namespace LORRIRIA.Cloud
{
    /// <summary>
    /// Interaction logic for CloudAccountMessageBox.xaml
    /// </summary>
    public partial class CloudAccountMessageBox : IconlessWindow
    {
        
    }

    /// <summary>
    /// View model for the cloud account message box.
    /// </summary>
    public class CloudAccountMessageVM : ViewModelViewServiceBase
    {
        private readonly string _title;
        private readonly string _message;
        private readonly string _urlText;

        private readonly RelayCommand _urlCommand;
        private readonly RelayCommand _okCommand;

        public CloudAccountMessageVM(ViewService service, string title, string message, string url, string urlText) : base(service)
        {
            _title = title;
            _message = message;
            _urlText = urlText;

            // The lambda captures the url instead of storing it in a field, so it is fixed at
            // construction and not exposed as a property.
            _urlCommand = new RelayCommand(arg => Helpers.OpenBrowser(url));
            _okCommand = new RelayCommand(arg => ViewService.Close(true));
        }

        public string Title { get { return _title; } }
        public string Message { get { return _message; } }
        public string UrlText { get { return _urlText; } }

        public RelayCommand UrlCommand { get { return _urlCommand; } }
        public RelayCommand OkCommand { get { return _okCommand; } }
    }
}
