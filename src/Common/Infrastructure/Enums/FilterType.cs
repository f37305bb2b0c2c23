/*
 * Enum with no members; only its default value zero exists.
 */
namespace Common.Infrastructure.Enums
{
    public enum FilterType
    {
    }
}
