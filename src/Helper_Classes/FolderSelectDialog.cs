using System;
using System.Windows.Forms;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Lets the user choose a folder on disk.
    /// </summary>
    public class FolderSelectDialog
    {
        public string Title { get; set; }

        /// <summary>Whether several folders may be chosen; the folder browser takes one.</summary>
        public bool Multiselect { get; set; }

        /// <summary>The folder chosen.</summary>
        public string FileName { get; private set; }

        /// <summary>Shows the dialog over the window of the handle; gives whether a folder was chosen.</summary>
        public bool ShowDialog(IntPtr owner)
        {
            var window = new NativeWindow();
            window.AssignHandle(owner);
            try
            {
                using (var dialog = new FolderBrowserDialog { Description = Title, SelectedPath = FileName })
                {
                    if (dialog.ShowDialog(window) != DialogResult.OK)
                        return false;
                    FileName = dialog.SelectedPath;
                    return true;
                }
            }
            finally
            {
                window.ReleaseHandle();
            }
        }
    }
}
