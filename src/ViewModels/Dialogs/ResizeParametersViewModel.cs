/*
 * Computes export dimensions for four resize modes while keeping the original aspect ratio.
 * SetResize stores the mode, chooses which inputs are visible, and seeds width, height or edge
 * size from the original size. The Width, Height and EdgeSize setters then derive the other side
 * from _ratio, notify both sides and invoke SizeChanged. The derived side is capped at
 * MaxEdgeSize, while the typed side is not capped; CanExport checks both. The parameterless
 * multi-export constructor leaves the originals and _ratio at 0. Width and Height are then stored
 * as typed, and edge sizes cause no recalculation.
 */
using System;
using System.Numerics;
using System.Windows;
using Common.Infrastructure.DataModels.Export.Enums;
using Common.MVVM;

namespace Luminar.UI.ViewModels.Dialogs
{
    public class ResizeParametersViewModel : ObservableItem
    {
        #region Fields
        /// <summary>
        /// The cap serves both as the clamp in the two size calculations and as the limit tested by
        /// CanExport.
        /// </summary>
        private const int MaxEdgeSize = 15000;
        
        private ResizeTypes _resizeType;

        private int _widthOriginal;
        private int _heightOriginal;

        private int _width;
        private int _height;
        private int _edgeSize;

        private bool _isEdgeSizeVisible;
        private bool _isWidthVisible;
        private bool _isHeightVisible;
        private bool _isMultiplyVisible;
        private bool _isSizeFixed;

        /// <summary>
        /// This is width divided by height. Example: 4000x3000 gives about 1.333. It stays 0 for
        /// multi-export, and the setters test for that.
        /// </summary>
        private readonly float _ratio;

        internal Action SizeChanged; 
        #endregion Fields

        #region Constructors
        public ResizeParametersViewModel()
        {
            IsMultiExport = true;
        }

        public ResizeParametersViewModel(int width, int height)
        {
            IsMultiExport = false;
            _widthOriginal = width;
            _heightOriginal = height;
            _width = width;
            _height = height;
            _ratio = (float)width / height;
        } 
        #endregion Constructors

        #region Properties

        public bool IsMultiExport { get; }

        public int EdgeSize
        {
            get => _edgeSize;
            set
            {
                _edgeSize = value;
                CalculateImageSize();
                // There is no equality check, so assigning the same edge size still recalculates
                // and raises SizeChanged.
                RaisePropertyChanged(nameof(EdgeSize));
            }
        }

        public int Width
        {
            get => _width;
            set
            {
                // Non-positive or unchanged values are ignored entirely, with no notification and
                // no SizeChanged.
                if (value > 0 && _width != value)
                {
                    if (_ratio > 0)
                    {
                        // The typed width drives the height. If the height would exceed the cap,
                        // the width is reduced as well.
                        var size = CalculateSizeByWidth(value);
                        _width = Convert.ToInt32(size.Width);
                        _height = Convert.ToInt32(size.Height);
                    }
                    else
                    {
                        _width = value;
                    }
                    
                    RaisePropertyChanged(nameof(Width));
                    RaisePropertyChanged(nameof(Height));
                    
                    SizeChanged?.Invoke();
                }
            }
        }

        public int Height
        {
            get => _height;
            set
            {
                if (value > 0 && _height != value)
                {
                    if (_ratio > 0)
                    {
                        // This mirrors Width: the typed height drives the width, and both can
                        // shrink if the width hits the cap.
                        var size = CalculateSizeByHeight(value);
                        _width = Convert.ToInt32(size.Width);
                        _height = Convert.ToInt32(size.Height);
                    }
                    else
                    {
                        _height = value;
                    }

                    RaisePropertyChanged(nameof(Width));
                    RaisePropertyChanged(nameof(Height));
                    
                    SizeChanged?.Invoke();
                }
            }
        }

        public bool IsSizeFixed
        {
            get => _isSizeFixed;
            set => SetProperty(ref _isSizeFixed, value);
        }
        
        public bool IsMultiplyVisible
        {
            get => _isMultiplyVisible;
            set => SetProperty(ref _isMultiplyVisible, value);
        }
        
        public bool IsWidthVisible
        {
            get => _isWidthVisible;
            set => SetProperty(ref _isWidthVisible, value);
        }
        
        public bool IsHeightVisible
        {
            get => _isHeightVisible;
            set => SetProperty(ref _isHeightVisible, value);
        }

        public bool IsEdgeSizeVisible
        {
            get => _isEdgeSizeVisible;
            set => SetProperty(ref _isEdgeSizeVisible, value);
        } 
        #endregion Properties

        #region Methods
        /// <summary>
        /// A value matching no case is stored, but visibility and sizes are left as they were.
        /// </summary>
        public void SetResize(ResizeTypes resizeType)
        {
            _resizeType = resizeType;
            
            switch (_resizeType)
            {
                case ResizeTypes.ActualSize:
                {
                    SetActualSize();
                    break;
                }
                case ResizeTypes.LongEdge:
                {
                    SetLongEdge();
                    break;
                }
                case ResizeTypes.ShortEdge:
                {
                    SetShortEdge();
                    break;
                }
                case ResizeTypes.Dimensions:
                {
                    SetDimensions();
                    break;
                }
            }
        }

        public bool CanExport()
        {
            // In multi-export Width and Height stay 0 unless typed, so this passes by default.
            return Width <= MaxEdgeSize && Height <= MaxEdgeSize;
        }

        #region Private

        private void SetActualSize()
        {
            IsSizeFixed = true;

            IsMultiplyVisible = !IsMultiExport;
            IsWidthVisible = !IsMultiExport;
            IsHeightVisible = !IsMultiExport;
            IsEdgeSizeVisible = false;
            
            // With a known ratio, setting Width already derives Height. The following Height
            // assignment then usually sees an unchanged value and does nothing. In multi-export
            // both originals are 0, so both assignments are ignored.
            Width = _widthOriginal;
            Height = _heightOriginal;
        }

        private void SetLongEdge()
        {
            IsSizeFixed = false;

            IsMultiplyVisible = false;
            IsHeightVisible = false;
            IsWidthVisible = false;
            IsEdgeSizeVisible = true;

            // Example: for 4000x3000 the edge is 4000. CalculateImageSize then takes the width
            // path and derives a height of 3000.
            EdgeSize = _widthOriginal > _heightOriginal
                ?  _widthOriginal
                : _heightOriginal;
        }

        private void SetShortEdge()
        {
            IsSizeFixed = false;
            
            IsMultiplyVisible = false;
            IsHeightVisible = false;
            IsWidthVisible = false;
            IsEdgeSizeVisible = true;

            // Example: for 4000x3000 the edge is 3000. Because width is longer, the height path is
            // taken and the width is derived as 4000.
            EdgeSize = _widthOriginal < _heightOriginal 
                ?  _widthOriginal
                : _heightOriginal;
        }

        private void SetDimensions()
        {
            IsSizeFixed = false;
            
            IsMultiplyVisible = true;
            IsWidthVisible = true;
            IsHeightVisible = true;
            IsEdgeSizeVisible = false;

            Width = _widthOriginal;
            Height = _heightOriginal;
        }

        private void CalculateImageSize()
        {
            // In multi-export the edge size is kept, but no dimensions are derived and SizeChanged
            // is not raised.
            if (_ratio == 0)
            {
                return;
            }
            
            bool isWidthLonger = _widthOriginal > _heightOriginal;
            Size size;
            // The edge applies to the width for a long edge on a wider image, or a short edge on a
            // taller or square one; otherwise it applies to the height. For a square image either
            // path gives the same size.
            if (_resizeType == ResizeTypes.LongEdge && isWidthLonger ||
                _resizeType == ResizeTypes.ShortEdge && !isWidthLonger)
            {
                size = CalculateSizeByWidth(_edgeSize);
            }
            else
            {
                size = CalculateSizeByHeight(_edgeSize);
            }

            _width = Convert.ToInt32(size.Width);
            _height = Convert.ToInt32(size.Height);

            RaisePropertyChanged(nameof(Width));
            RaisePropertyChanged(nameof(Height));
            
            SizeChanged?.Invoke();
        }
        
        private Size CalculateSizeByHeight(int height)
        {
            // Example: with ratio 1.5, a height of 12000 gives a width of 18000. That is clamped
            // to 15000, and the height is recomputed as 10000. Below the cap the height is
            // returned as given.
            int newWidth = Math.Min(Convert.ToInt32(height * _ratio), MaxEdgeSize);
            int newHeight = newWidth == MaxEdgeSize
                ? Convert.ToInt32(newWidth / _ratio)
                : height;
            
            return new Size(newWidth, newHeight);
        }
        
        private Size CalculateSizeByWidth(int width)
        {
            // Example: with ratio 0.5, a width of 9000 gives a height of 18000. That is clamped to
            // 15000, and the width becomes 7500. The input width itself is never clamped, so
            // CanExport can still fail.
            int newHeight = Math.Min(Convert.ToInt32(width / _ratio), MaxEdgeSize);
            int newWidth = newHeight == MaxEdgeSize
                ? Convert.ToInt32(newHeight * _ratio)
                : width;

            return new Size(newWidth, newHeight);
        }
        #endregion Private
        #endregion Methods
    }
}
