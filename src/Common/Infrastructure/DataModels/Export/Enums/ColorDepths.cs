/*
 * Export bit depths; Bits8 is the default, and plug-in exports use Bits16.
 */
namespace Common.Infrastructure.DataModels.Export.Enums
{
    public enum ColorDepths
    {
        Bits8,
        Bits16
    }
}
