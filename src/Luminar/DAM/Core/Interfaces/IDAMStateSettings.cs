/*
 * Contract exposing the chosen gallery item height as read-only.
 */
using Luminar.DAM.Core.Enums;

namespace Luminar.DAM.Core.Interfaces
{
    public interface IDAMStateSettings
    {
        PreferredItemHeightEnum SelectedGalleryItemHeight { get; }
    }
}
