/*
 * Contract for DAM settings. Only the last catalog path and the gallery item height are settable;
 * the launch count, survey state and selected views are read-only.
 */
using Common.Infrastructure.Enums;
using Luminar.DAM.Core.Enums;

namespace Luminar.DAM.Core.Settings
{
    public interface IDAMSettings
    {
        string LastCatalogPath { get; set; }
        int LaunchNumber { get; }
        bool IsSurveyCompleted { get; }
        PreferredItemHeightEnum SelectedGalleryItemHeight { get; set; }
        NavigationToViewEnum SelectedViewMode { get; }
        NavigationToViewRightPanelEnum SelectedRightPanelView { get; }
    }
}
