// Stand-in for Prism.Mvvm's ViewModelLocationProvider (Prism is not served by the package registry here): it keeps
// the view model factory registered for each view type and hands its view model to ViewModelLocator.
using System;
using System.Collections.Generic;

namespace Prism.Mvvm
{
    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        public static void Register<T>(Func<object> factory) => _factories[typeof(T)] = factory;

        public static void AutoWireViewModel(Type viewType, Action<object> setDataContext)
        {
            if (_factories.TryGetValue(viewType, out Func<object> factory))
                setDataContext(factory());
        }
    }
}
