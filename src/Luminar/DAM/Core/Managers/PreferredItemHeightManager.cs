/*
 * Abstract base whose implementers apply a chosen gallery item height.
 */
using Luminar.DAM.Core.Enums;

namespace Luminar.DAM.Core.Managers
{
    public abstract class PreferredItemHeightManager
    {
        public abstract void SetPreferredItemHeight(PreferredItemHeightEnum preferredItemHeight);
    }
}
