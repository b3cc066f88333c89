// Stand-in for Actipro's ActiproSoftware.Windows.Controls.Editors.SpinnerVisibility: whether an
// edit box shows its spinner buttons.
namespace ActiproSoftware.Windows.Controls.Editors
{
    public enum SpinnerVisibility
    {
        Hidden,
        Visible
    }
}
