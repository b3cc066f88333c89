/*
 * Lets the user edit alarm comment templates through a view model that is also the window's
 * binding context. When the view model starts with no templates, its add command runs once the
 * window has loaded. On OK the view model's items are copied into the preferences.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace LORRIRIA
{
    /// <summary>
    /// Manages the comment templates alarm acknowledgements start from; OK saves them.
    /// </summary>
    public partial class AlarmCommentTemplatesWindow : MTControls.IconlessWindow
    {
        private readonly AlarmAcknowledgementCommentTemplateVM _viewModel = new AlarmAcknowledgementCommentTemplateVM();

        public AlarmCommentTemplatesWindow()
        {
            InitializeComponent();
            // Decided before the window shows, so Window_Loaded runs the add command only when no
            // templates existed at construction.
            _viewModel.AddOnLoad = _viewModel.Items.Count == 0;
            DataContext = _viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel.AddOnLoad)
                _viewModel.AddCommand.Execute(null);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // A new collection, so later changes to the view model's list don't reach the
            // preferences.
            Preferences.AlarmCommentTemplates = new ObservableCollection<AlarmAcknowledgementCommentTemplate>(_viewModel.Items);
            DialogResult = true;
        }
    }
}
