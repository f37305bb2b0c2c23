/*
 * Gallery item sizes in declaration order, from Small (value 0) to Largest (value 3).
 */
namespace Luminar.DAM.Core.Enums
{
    public enum PreferredItemHeightEnum
    {
        Small,
        Medium,
        Large,
        Largest
    }
}
