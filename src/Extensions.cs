using System.Windows.Controls;

namespace LORRIRIA
{
    /// <summary>Small helpers of the program's windows.</summary>
    public static class Extensions
    {
        /// <summary>Shows the list's items again as they are now.</summary>
        public static void Refresh(this ItemsControl list)
        {
            list.Items.Refresh();
        }
    }
}
