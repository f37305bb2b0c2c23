/*
 * Empty interface through which settings reach LoadControlSettings; ControlSettings implements it.
 */
namespace Common.Core.Interfaces.ImageView
{
    public interface IControlSettings
    {
    }
}
