/*
 * Abstract base for template selectors that gives derived selectors an assignable
 * ResourceDictionary.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA
{
    public abstract class ResourceTemplateSelector : DataTemplateSelector
    {
        private ResourceDictionary _resources;

        public ResourceDictionary Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }
    }
}
