/*
 * One history step, identified by a string Guid rather than System.Guid.
 */
namespace Common.Core.Models.History
{
    public interface IHistoryStepInfo
    {
        string Guid { get; }
    }
}
