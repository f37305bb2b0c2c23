/*
 * Empty interface: implementing it adds no members to a type.
 */
namespace Common.Core.Images.Base
{
    public interface ILayersManager
    {
    }
}
