using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using LORRIRIA.Properties;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// The picture shown under the mouse while items are dragged over the main window: the first
    /// item's preview and what dropping them does.
    /// </summary>
    internal static class DragAdornerManager
    {
        private static ControlAdorner _adorner;

        /// <summary>
        /// The element the picture is drawn over: the main window's content.
        /// </summary>
        public static UIElement ViewLayer
        {
            get { return Application.Current.MainWindow == null ? null : Application.Current.MainWindow.Content as UIElement; }
        }

        /// <summary>
        /// Shows the picture of the dragged items at the position over the view layer.
        /// </summary>
        public static void Update(Point position, IList items, object target)
        {
            UIElement layer = ViewLayer;
            AdornerLayer adorners = layer == null ? null : AdornerLayer.GetAdornerLayer(layer);
            if (adorners == null)
                return;
            if (_adorner == null)
            {
                _adorner = new ControlAdorner(layer) { IsHitTestVisible = false };
                adorners.Add(_adorner);
            }

            var preview = items.OfType<IDragPreviewImage>().FirstOrDefault();
            var accepts = target as IAcceptDragPreviews;
            var panel = new StackPanel();
            if (preview != null)
            {
                panel.Children.Add(new Image { Source = preview.PreviewImage, Width = 32, Height = 32 });
                panel.Children.Add(new TextBlock { Text = preview.PreviewName });
            }
            panel.Children.Add(new TextBlock { Text = accepts != null ? accepts.PreviewText : Resources.AddToCurrentReport });
            _adorner.Child = new Label { Content = panel, Opacity = 0.8 };
            _adorner.RenderTransform = new TranslateTransform(position.X, position.Y);
        }

        /// <summary>
        /// Takes the picture away.
        /// </summary>
        public static void DestroyAdorner()
        {
            if (_adorner == null)
                return;
            AdornerLayer adorners = AdornerLayer.GetAdornerLayer(_adorner.AdornedElement);
            if (adorners != null)
                adorners.Remove(_adorner);
            _adorner = null;
        }
    }
}
