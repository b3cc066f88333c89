namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// The texts and images the graph uses: the program's own, and the keys of the texts its menu
    /// binds to by name.
    /// </summary>
    public class Resources : Properties.Resources
    {
        private Resources()
        {
        }

        /// <summary>The names of the texts of the graph's menu entries and notes.</summary>
        public static class GraphStrings
        {
            public const string AddAnnotationToPointCommand_Header = "AddAnnotationToPointCommand_Header";
            public const string AddAnnotationToGraphCommand_Header = "AddAnnotationToGraphCommand_Header";
            public const string SelectCommand_Header = "SelectCommand_Header";
            public const string BoxZoomCommand_Header = "BoxZoomCommand_Header";
            public const string HorZoomCommand_Header = "HorZoomCommand_Header";
            public const string VertZoomCommand_Header = "VertZoomCommand_Header";
            public const string ZoomAllCommand_Header = "ZoomAllCommand_Header";
            public const string SetScaleCommand_Header = "SetScaleCommand_Header";
            public const string ToggleLockVerticalCommand_Header = "ToggleLockVerticalCommand_Header";
            public const string ToggleHorizontalAutoscrollcommand_Header = "ToggleHorizontalAutoscrollcommand_Header";
            public const string LineOptions_Header = "LineOptions_Header";
            public const string AddValueLine_Header = "AddValueLine_Header";
            public const string ManageLines_Header = "ManageLines_Header";
            public const string TimeMarkersOptions_Header = "TimeMarkersOptions_Header";
            public const string AddTimeMarkerCollectionCommand_Header = "AddTimeMarkerCollectionCommand_Header";
            public const string ManageTimeMarkerCollections_Header = "ManageTimeMarkerCollections_Header";
            public const string ToolTip_Annotation = "ToolTip_Annotation";
        }
    }
}
