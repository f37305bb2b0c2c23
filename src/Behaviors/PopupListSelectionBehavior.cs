using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Luminar.UI.Behaviors
{
    /// <summary>
    /// Behavior for controlling list with radio buttons, which is a part of popup (example: AA Filters or Auto Mask Dialog)
    /// Use only in pair with selectors (example: ListBox) which returns a SelectionChanged event if treir items are disabled.
    /// </summary>
    public class PopupListSelectionBehavior : Behavior<System.Windows.Controls.Primitives.Selector>
    {
        #region [  F I E L D S  ]


        bool _isResetCheck;


        #endregion //[  F I E L D S  ]-(E N D)


        #region [  D E P E N D E N C Y    P R O P E R T I E S  ]


        public static readonly DependencyProperty ParentPopupProperty =
            DependencyProperty.Register(nameof(ParentPopup), typeof(Popup), typeof(PopupListSelectionBehavior));

        public static readonly DependencyProperty ParentButtonProperty =
            DependencyProperty.Register(nameof(ParentButton), typeof(ToggleButton), typeof(PopupListSelectionBehavior));
        

        #endregion //[  D E P E N D E N C Y    P R O P E R T I E S  ]-(E N D)


        #region [  P R O P E R T I E S  ]


        /// <summary>
        /// Parent popup for associated object
        /// </summary>
        public Popup ParentPopup
        {
            get { return (Popup)GetValue(ParentPopupProperty); }
            set { SetValue(ParentPopupProperty, value); }
        }


        /// <summary>
        /// Parent button which opens a certain popup
        /// </summary>
        public ToggleButton ParentButton
        {
            get { return (ToggleButton)GetValue(ParentButtonProperty); }
            set { SetValue(ParentButtonProperty, value); }
        }


        #endregion //[  P R O P E R T I E S  ]-(E N D)


        #region [  M E T H O D S  ]


        protected override void OnAttached()
        {
            base.OnAttached();

            //Hide popup after item selection
            AssociatedObject.SelectionChanged += (s, e) => ParentPopup.IsOpen = false;

            //Reset check on mouse down
            ParentButton.PreviewMouseDown += (s, e) => _isResetCheck = false;

            //Remember that parent button was unchecked
            ParentButton.Unchecked += OnUnchecked;

            //Undo check of parent button if it was unchecked without a mouse press
            ParentButton.Checked += OnChecked;
        }

        private void OnChecked(object sender, RoutedEventArgs e)
        {
            ParentButton.IsChecked = !_isResetCheck;

            _isResetCheck = false;
        }

        private void OnUnchecked(object sender, RoutedEventArgs e)
        {
            _isResetCheck = true;
        }

        #endregion //[  M E T H O D S  ]-(E N D)
    }
}
