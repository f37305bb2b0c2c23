/*
 * Base class for bindable objects. Property setters call SetProperty, which stores a changed
 * value, raises PropertyChanged with the calling member's name, and returns whether anything
 * changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.MVVM
{
    public class ObservableItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Values that are equal by the type's default comparer leave storage untouched and
            // raise nothing; for example, setting 5 over 5 returns false.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected bool SetProperty<T>(ref T storage, T value, Action<T, T> onChanged, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            // The old value is kept so the callback receives both values. The callback runs before
            // PropertyChanged, so listeners already see any side effects it made.
            var oldValue = storage;
            storage = value;
            onChanged?.Invoke(oldValue, value);
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// With no argument, the caller's member name is used, and a null event is skipped.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
