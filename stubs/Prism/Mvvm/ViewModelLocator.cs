// Stand-in for Prism.Mvvm's ViewModelLocator (Prism is not served by the package registry here): a view that sets
// AutoWireViewModel to true takes its DataContext from the view model factory registered for its type.
using System.Windows;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

        public static bool GetAutoWireViewModel(DependencyObject view) => (bool)view.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject view, bool value) => view.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireViewModelChanged(DependencyObject view, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue && view is FrameworkElement element)
                ViewModelLocationProvider.AutoWireViewModel(element.GetType(), viewModel => element.DataContext = viewModel);
        }
    }
}
