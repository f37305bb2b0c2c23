/*
 * Backs the zoom control with a fixed preset list. The list holds "Fit to Screen", a separator,
 * and percentages from 25 to 1200 stored as fractions. ZoomScaleChanged keeps the selected preset
 * and the percent label in step with the current scale. The zoom commands only raise events for a
 * host to act on and send analytics. The CanExecute methods gate them by the current module and by
 * optional host predicates.
 */
using Common.Core.Interfaces;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Special;
using Common.Localizer.Helpers;
using Common.MVVM;
using Common.UI.Interfaces;
using Common.Web.Helpers;
using Luminar.UI.DataModels;
using Luminar.UI.Interfaces;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Luminar.UI.ViewModels
{
    public class ZoomMenuValuesViewModel : ObservableItem, IZoomMenuViewModel
    {
        public string ToolTipText => "Zoom".Translate();

        private ObservableCollection<ZoomMenuItem> _zoomMenuItemsList;
        public ObservableCollection<ZoomMenuItem> ZoomMenuItemsList
        {
            get => _zoomMenuItemsList;
            set => SetProperty(ref _zoomMenuItemsList, value);
        }

        private ZoomMenuItem _zoomMenuItemSelected;
        public ZoomMenuItem ZoomMenuItemSelected
        {
            get => _zoomMenuItemSelected;
            set => SetProperty(ref _zoomMenuItemSelected, value);
        }


        private string _zoomValueStr;
        public string ZoomValueStr
        {
            get => _zoomValueStr; 
            set => SetProperty(ref _zoomValueStr, value);
        }

        /// <summary>
        /// Serves both as the display text and as the lookup key in SetFitToScreenValue.
        /// </summary>
        private readonly string FitToScreen = "Fit to Screen".Translate();

        public event Action ZoomIn;
        public event Action ZoomOut;
        public event Action<double> Zoom;

        /// <summary>
        /// Optional host checks; when left null, the matching command counts as allowed.
        /// </summary>
        public Func<bool> IsCanZoomIn;
        public Func<bool> IsCanZoomOut;

        public ZoomMenuValuesViewModel()
        {
            Init();
            // Starts the label at "0%" before any scale is reported.
            SetZoomValueStr(0);
        }

        public void ZoomScaleChanged(double value)
        {
            // Exact double match, e.g. 0.5 finds "50%". Fit to Screen holds NaN until set, and NaN
            // never compares equal, so it matches only after SetFitToScreenValue.
            var selected = ZoomMenuItemsList.FirstOrDefault(x => x.Value == value);
            if (selected != null)
            {
                var selectedMenuItem = ZoomMenuItemsList.FirstOrDefault(x => x.Name == selected.Name);
                // Assigns only when the instance differs, so repeated reports of the same scale
                // leave the selection untouched.
                if (!ReferenceEquals(ZoomMenuItemSelected, selectedMenuItem))
                {
                    ZoomMenuItemSelected = selectedMenuItem;
                }
            }
            else
            {
                // A scale with no preset, e.g. 0.37, clears the selection while the label still
                // shows "37%".
                ZoomMenuItemSelected = null;
            }
            SetZoomValueStr(value);
        }

        public void SetFitToScreenValue(double value)
        {
            // If the fit value equals a preset, e.g. 1.0, ZoomScaleChanged selects "Fit to Screen"
            // over "100%", because it comes first in the list.
            var item = ZoomMenuItemsList.FirstOrDefault(x => x.Name == FitToScreen);
            if (item != null)
                item.Value = value;
        }

        private void Init()
        {
            var list = new List<ZoomMenuItem>();
            AddValue(list, FitToScreen);
            AddSeparator(list);
            AddValue(list, 25);
            AddValue(list, 50);
            AddValue(list, 100);
            AddValue(list, 200);
            AddValue(list, 300);
            AddValue(list, 600);
            AddValue(list, 1200);
            ZoomMenuItemsList = new ObservableCollection<ZoomMenuItem>(list);
        }

        private void SetZoomValueStr(double value)
        {
            // Truncates toward zero: 0.756 becomes "75%".
            ZoomValueStr = $"{(int)(value * 100)}%";
        }

        private static void AddSeparator(List<ZoomMenuItem> list)
        {
            list.Add(new ZoomMenuItem());
        }

        private static void AddValue(List<ZoomMenuItem> list, double value)
        {
            // 25 becomes Name "25%" and Value 0.25.
            list.Add(new ZoomMenuItem { Name = $"{Convert.ToInt32(value)}%", Value = value / 100 });
        }

        private static void AddValue(List<ZoomMenuItem> list, string value)
        {
            list.Add(new ZoomMenuItem { Name = value, Value = double.NaN });
        }
        #region Commands

        public void ZoomOutCommandExecute()
        {
            ZoomOut?.Invoke();
            Analytics.Send(AnalyticsEventsEnum.ZoomOutButtonClicked);
        }

        public void ZoomInCommandExecute()
        {
            ZoomIn?.Invoke();
            Analytics.Send(AnalyticsEventsEnum.ZoomInButtonClicked);
        }

        public void ZoomCommandExecute()
        {
            // Does nothing when the current scale matches no preset.
            if (ZoomMenuItemSelected != null)
            {
                Zoom?.Invoke(ZoomMenuItemSelected.Value);
                Analytics.Send(AnalyticsEventsEnum.ZoomComboboxChanged);
            }
        }

        public bool ZoomCommandCanExecute()
        {
            // Listed modules disable zoom; Edit, Preview and any unlisted module allow it.
            switch (NavigationManager.Instance.GetCurrentModule())
            {
                case NavigationToViewEnum.OrganizeModule:
                case NavigationToViewEnum.RawModule:
                case NavigationToViewEnum.PanoramaModule:
                case NavigationToViewEnum.HdrModule:
                case NavigationToViewEnum.PortraitModule:
                case NavigationToViewEnum.FacialQualityModule:
                case NavigationToViewEnum.AiRelightModule:
                case NavigationToViewEnum.NoiseCleanerModule:
                case NavigationToViewEnum.SkyReplacementModule:
                    {
                        return false;
                    }
                case NavigationToViewEnum.EditModule:
                case NavigationToViewEnum.PreviewModule:
                default:
                    {
                        return true;
                    }
            }
        }

        public bool ZoomOutCommandCanExecute()
        {
            // Module gating applies first, so the host predicate is only consulted in modules that
            // allow zoom.
            return ZoomCommandCanExecute() && (IsCanZoomOut == null || IsCanZoomOut());
        }

        public bool ZoomInCommandCanExecute()
        {
            return ZoomCommandCanExecute() && (IsCanZoomIn == null || IsCanZoomIn());
        }
        #endregion
    }
}
