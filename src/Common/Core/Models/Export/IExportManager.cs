/*
 * Empty interface for what an export information provider hands out.
 */
namespace Common.Core.Models.Export
{
    public interface IExportManager
    {
    }
}
