/*
 * Turns zoom requests into calls on a render manager, and passes the manager's scale changes back
 * out through settable callbacks. Zoom in and zoom out step to the next or previous entry of a
 * fixed, ascending scale table. An explicit scale goes through SetScale, which also reports Custom
 * mode. NaN, or a value equal to the current fit scale, selects fit-to-screen instead. The
 * constructor subscribes to the manager's two scale events, so a callback assigned later still
 * receives later changes.
 */
using System;
using System.Linq;
using Common.Core.Interfaces;
using Common.GLImageView.Models;
using Common.Infrastructure.Mediators;
using Luminar.Core.Storages;

namespace Luminar.UI.Models
{
    /// <summary>
    /// Zooms the image and shows its original through the render manager.
    /// </summary>
    public class ImageSettingsModel
    {
        // the zoom menu's scales, 25 % to 1200 %
        private static readonly double[] _scales = { 0.25, 0.5, 1, 2, 3, 6, 12 };

        private readonly IRenderManager _renderManager;

        public ImageSettingsModel(IRenderManager renderManager, ICommonCommandMediatorContainer mediatorContainer, LuminarStorage luminarStorage)
        {
            _renderManager = renderManager;
            // These handlers only forward to the public callbacks, which may be null; the
            // null-conditional calls make an unset callback a no-op.
            _renderManager.ScaleChanged += OnScaleChanged;
            _renderManager.FitToScreenScaleChanged += OnFitToScreenScaleChanged;
        }

        public Action<ZoomModeEnum> ZoomModeChanged { get; set; }

        public Action<double> FitToScreenScaleChanged { get; set; }

        public Action<double> ZoomScaleChanged { get; set; }

        /// <summary>
        /// Zooms to a scale of the menu; Fit to Screen has the fitted scale, or none before the image is fitted.
        /// </summary>
        public void ZoomValueChange(double value)
        {
            // An exact match with the current fit scale also counts as fit-to-screen, so picking a
            // menu value equal to it reports FitToScreen mode rather than Custom.
            if (double.IsNaN(value) || value == _renderManager.FitToScreenScale)
            {
                _renderManager.FitToScreen();
                ZoomModeChanged?.Invoke(ZoomModeEnum.FitToScreen);
                return;
            }

            SetScale(value);
        }

        public void ZoomIn()
        {
            var scale = _renderManager.Scale;
            if (IsCanZoomIn())
            {
                // First entry strictly above the current scale: at 1.5 this gives 2, and at 2 it
                // gives 3. The check above guarantees such an entry exists, so First cannot throw.
                SetScale(_scales.First(x => x > scale));
            }
        }

        public void ZoomOut()
        {
            var scale = _renderManager.Scale;
            if (IsCanZoomOut())
            {
                // Last entry strictly below the current scale: at 1.5 this gives 1. At 0.25
                // IsCanZoomOut is false, so Last is never run on an empty match.
                SetScale(_scales.Last(x => x < scale));
            }
        }

        public bool IsCanZoomIn()
        {
            // Compares with the last entry as the largest, which holds only while _scales stays
            // sorted ascending.
            return _renderManager.Scale < _scales[_scales.Length - 1];
        }

        public bool IsCanZoomOut()
        {
            return _renderManager.Scale > _scales[0];
        }

        public bool IsScaleBiggerThanFitToScreen()
        {
            return _renderManager.Scale > _renderManager.FitToScreenScale;
        }

        public void ImageQuickCompareExecute(bool isVisible)
        {
            _renderManager.ShowOriginal(isVisible);
        }

        private void SetScale(double scale)
        {
            _renderManager.SetScale(scale);
            // Reported after the scale is applied; any direct scale, even one from the table,
            // switches the mode to Custom.
            ZoomModeChanged?.Invoke(ZoomModeEnum.Custom);
        }

        private void OnScaleChanged(double scale)
        {
            ZoomScaleChanged?.Invoke(scale);
        }

        private void OnFitToScreenScaleChanged(double scale)
        {
            FitToScreenScaleChanged?.Invoke(scale);
        }
    }
}
