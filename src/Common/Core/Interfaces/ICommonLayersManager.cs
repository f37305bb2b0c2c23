/*
 * Empty interface: implementing it adds no members to a type.
 */
namespace Common.Core.Interfaces
{
    public interface ICommonLayersManager
    {
    }
}
