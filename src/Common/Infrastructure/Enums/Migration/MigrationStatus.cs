/*
 * Migration outcome: Success, NotOld or Failed, with Success the default.
 */
namespace Common.Infrastructure.Enums.Migration
{
    public enum MigrationStatus
    {
        Success,
        NotOld,
        Failed
    }
}
