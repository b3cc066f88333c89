// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Wizard.WizardPage: one page of a Wizard,
// with a caption, the Back/Next enabled flags and the selecting/unselecting hooks the wizard calls.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    public class WizardPage : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption", typeof(string), typeof(WizardPage), new PropertyMetadata(null));

        public static readonly DependencyProperty BackButtonEnabledProperty = DependencyProperty.Register(
            "BackButtonEnabled", typeof(bool), typeof(WizardPage), new PropertyMetadata(true, OnButtonEnabledChanged));

        public static readonly DependencyProperty NextButtonEnabledProperty = DependencyProperty.Register(
            "NextButtonEnabled", typeof(bool), typeof(WizardPage), new PropertyMetadata(true, OnButtonEnabledChanged));

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public bool BackButtonEnabled
        {
            get { return (bool)GetValue(BackButtonEnabledProperty); }
            set { SetValue(BackButtonEnabledProperty, value); }
        }

        public bool NextButtonEnabled
        {
            get { return (bool)GetValue(NextButtonEnabledProperty); }
            set { SetValue(NextButtonEnabledProperty, value); }
        }

        /// <summary>The wizard that holds this page, or null when the page is in none.</summary>
        public Wizard Wizard { get; internal set; }

        /// <summary>Called just before the page becomes the selected page.</summary>
        protected virtual void OnSelecting(WizardSelectedPageChangeEventArgs e)
        {
        }

        /// <summary>Called on the selected page before the wizard leaves it; e.Cancel keeps the wizard here.</summary>
        protected virtual void OnUnselecting(WizardSelectedPageChangeEventArgs e)
        {
        }

        internal void RaiseSelecting(WizardSelectedPageChangeEventArgs e)
        {
            OnSelecting(e);
        }

        internal void RaiseUnselecting(WizardSelectedPageChangeEventArgs e)
        {
            OnUnselecting(e);
        }

        private static void OnButtonEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var page = (WizardPage)d;
            if (page.Wizard != null)
            {
                page.Wizard.UpdateButtons();
            }
        }
    }
}
