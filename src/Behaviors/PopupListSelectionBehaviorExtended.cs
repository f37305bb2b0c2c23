/*
 * Extends the base behavior so that releasing the left mouse button over the selector also closes
 * the parent popup, even when the click leaves the selection unchanged and no SelectionChanged
 * fires.
 */
using System.Windows.Input;

namespace Luminar.UI.Behaviors
{
    public class PopupListSelectionBehaviorExtended : PopupListSelectionBehavior
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseLeftButtonUp += OnMouseLeftButtonUp;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonUp -= OnMouseLeftButtonUp;
            base.OnDetaching();
        }

        protected virtual void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ParentPopup.IsOpen = false;
        }
    }
}
