using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORRIRIA.Properties;


namespace LORRIRIA
{
    public partial class EditableText : UserControl
    {
        /// <summary>
        /// Text at the start of the current edit. Escape restores it, and FinalizeText compares
        /// against it.
        /// </summary>
        private string oldText = null;
        private TextBox txt = null;
        private bool _isValid = false;
        
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register ("Text", typeof (string), typeof (EditableText), new PropertyMetadata (string.Empty));
        
        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register ("IsEditable", typeof (bool), typeof (EditableText), new PropertyMetadata (true));
        
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register ("IsInEditMode", typeof (bool), typeof (EditableText), new PropertyMetadata (false));
        
        public static readonly DependencyProperty TextFormatProperty =
            DependencyProperty.Register("TextFormat", typeof(string), typeof(EditableText), new PropertyMetadata("{0}"));

        public EditableText()
        {
            InitializeComponent();
        }

        #region Accessors
        /// <summary>
        /// This "Text" event is fired when text-changing is complete,
        /// NOT with every key click
        /// </summary>
        public event RoutedEventHandler TextChanged;
        
        /// <summary>
        /// Fires the "text changed" event
        /// </summary>
        private void OnTextChanged()
        {
            if (TextChanged != null) // Is anyone subscribed to this event?
                TextChanged(this, new RoutedEventArgs()); // Fire the event
        }

        /// <summary>
        /// WPF bindings call SetValue directly and skip this setter. The trimming below therefore
        /// applies only to assignments in code, which is why Enter and FinalizeText trim again.
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                string val = string.Empty;

                if (value != null)
                    val = value.Trim();

                // Seeds the snapshot on the first assignment, so the first FinalizeText does not
                // report a change.
                if (oldText == null)
                    oldText = val; // So it remains unchanged when first dealt with

                SetValue(TextProperty, val);
            }
        }

        public bool IsEditable
        {
            get
            {
                return (bool)GetValue(IsEditableProperty);
            }
            set
            {
                SetValue(IsEditableProperty, value);
            }
        }

        /// <summary>
        /// When IsEditable is false, the getter always reports false and the setter is ignored. The
        /// XAML trigger reads the dependency property directly, so these checks do not apply to it.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                if (!IsEditable)
                    return false;

                return (bool)GetValue(IsInEditModeProperty);
            }
            set
            {
                if (IsEditable)
                {
                    // Entering edit mode snapshots the current text so Escape can restore it.
                    if (value)
                        oldText = Text;

                    SetValue(IsInEditModeProperty, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the wrapper format for the text in the control
        /// e.g. the plain text would be "{0}"
        /// while having an asterisk before it would be "*{0}"
        /// </summary>
        public string TextFormat
        {
            get
            {
                return (string)GetValue(TextFormatProperty);
            }
            set
            {
                // An empty format falls back to "{0}" so that FormattedText still shows the text.
                if (value == string.Empty)
                    value = "{0}";

                SetValue(TextFormatProperty, value);
            }
        }

        public string FormattedText
        {
            get
            {
                // With TextFormat "*{0}" and Text "Log1", this gives "*Log1".
                return string.Format(TextFormat, Text);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid for submission/verification/etc.
        /// This affects, for instance, what happens when a user hits ENTER while editing text in this control
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the textbox is focused.
        /// </summary>
        /// <value><c>true</c> if this instance is text focused; otherwise, <c>false</c>.</value>
        public bool IsTextFocused
        {
            get
            {
                return txt != null && txt.IsFocused;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs each time the edit template is created, that is, on each switch into edit mode. It
        /// resets IsValid to true and caches the TextBox for the mouse handlers.
        /// </summary>
        private void TextBox_Loaded (object sender, RoutedEventArgs e)
        {
            IsValid = true;

            txt = sender as TextBox;
            
            // Prevent text from being dragged out of this control
            DataObject.AddCopyingHandler (txt, delegate (object source, DataObjectCopyingEventArgs args)
            {
                if (args.IsDragDrop)
                    args.CancelCommand();
            });
            
            // Focusing and selecting everything lets typing replace the whole text.
            txt.Focus();
            txt.SelectAll();
        }
        
        /// <summary>
        /// Finishes the editing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TextBox_LostFocus (object sender, RoutedEventArgs e)
        {
            FinalizeText ();
        }
        
        /// <summary>
        /// If enter is pressed save text, otherwise, if escape is pressed
        /// load the original text
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void TextBox_KeyDown (object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Text = Text.Trim(); // Can't have leading or trailing white-space
                OnLostFocus(e); // Ask if lost focus will be false (sort of a manual self-validation if you will)
                if (!IsValid) // If invalid, focus back on text box and select all the text
                {
                    txt.Focus();
                    txt.SelectAll();
                    return;
                }

                FinalizeText();
                e.Handled = true;
                return;
            }
            if (e.Key == Key.Escape)
            {
                // Escape restores the snapshot and leaves edit mode without raising TextChanged.
                Text = oldText;
                IsInEditMode = false;
                e.Handled = true;
                return;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        ///  Finalizes editing the text.
        /// </summary>
        private void FinalizeText()
        {
            Text = Text.Trim(); // incase field wasn't focused when user tried submitting, so text can't contain leading/trailing white-space
            // The comparison ignores case, so changing "abc" to "ABC" raises no TextChanged. The
            // event fires before edit mode is left.
            if (oldText != null && string.Compare(Text, oldText, true) != 0)
                OnTextChanged();

            // Leaving edit mode swaps the TextBox template back to the TextBlock.
            IsInEditMode = false;
        }

        public override string ToString()
        {
            return Text;
        }
        #endregion

        #region Mouse Stuffs
        private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsInEditMode)
                if (txt != null)
                    txt.Select(txt.GetCharacterIndexFromPoint(Mouse.GetPosition(txt), true), 0);
        }

        private void TextBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsInEditMode)
            {
                if (txt != null)
                {
                    int currentCursor = txt.GetCharacterIndexFromPoint(Mouse.GetPosition(txt), false);
                    if (currentCursor > txt.SelectionStart)
                        if (currentCursor < txt.SelectionStart + txt.SelectionLength - 1)
                            txt.Cursor = Cursors.IBeam;
                    // Marks mouse moves as handled while editing, so they route no further.
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
