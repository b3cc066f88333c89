using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Reports.Graph
{
    /// <summary>
    /// Useful for selecting the proper template, based on the type, of items that can be displayed in line list.
    /// </summary>
    public sealed class ValueLineChannelListTemplateSelector : ValueLineDataTemplateSelector
    {
        protected override DataTemplate GetTemplate(FrameworkElement element, ValueLine line)
        {
            // Single-channel lines are tested before multi-channel ones; any other type gets an
            // empty template.
            if (line is SingleChannelCalculatedValueLine)
            {
                return element.FindResource("singleChannelCalcValueLine") as DataTemplate;
            }

            if (line is MultiChannelCalculatedValueLine)
            {
                return element.FindResource("multiChannelCalcValueLine") as DataTemplate;
            }

            // An empty template is returned so that an unknown line type renders nothing instead
            // of failing.
            return new DataTemplate();
        }
    }

    /// <summary>
    /// Useful for selecting the proper template, based on the type, of items that can be displayed in line list.
    /// </summary>
    public sealed class ValueLineCustomDataTemplateSelector : ValueLineDataTemplateSelector
    {
        protected override DataTemplate GetTemplate(FrameworkElement element, ValueLine line)
        {
            // Fixed and mean kinetic temperature lines each get their own template; any other type
            // gets an empty template.
            if (line is FixedValueLine)
            {
                return element.FindResource("fixedValueLine") as DataTemplate;
            }

            if (line is MeanKineticTemperatureValueLine)
            {
                return element.FindResource("meanKineticTemperatureValueLine") as DataTemplate;
            }

            return new DataTemplate();
        }
    }

    /// <summary>
    /// Useful for selecting the proper template, based on the type, of items that can be displayed in line list.
    /// </summary>
    public abstract class ValueLineDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // Only ValueLineVM items placed in a FrameworkElement get a real template, because the
            // resources are looked up on that element.
            if (element != null && item != null && item is ValueLineVM)
            {
                return GetTemplate(element, (item as ValueLineVM).Item);
            }

            return new DataTemplate();
        }

        protected abstract DataTemplate GetTemplate(FrameworkElement element, ValueLine line);
    }
}
