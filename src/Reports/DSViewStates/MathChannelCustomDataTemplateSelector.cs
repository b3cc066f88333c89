/*
 * Picks the "singleTemplate" resource for SterilizationSingleMathChannel items. Every other item,
 * or a container that is not a FrameworkElement, gets an empty DataTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Reports.DSViewStates
{
    public class MathChannelCustomDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (container is FrameworkElement e)
            {
                if (item != null && item is SterilizationSingleMathChannel)
                {
                    // FindResource throws if the key is not found, and "as" yields null if the
                    // resource is not a DataTemplate.
                    return e.FindResource("singleTemplate") as DataTemplate;
                }
            }

            return new DataTemplate();
        }
    }
}
