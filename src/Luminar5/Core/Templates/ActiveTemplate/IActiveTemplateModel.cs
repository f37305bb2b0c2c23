/*
 * An empty interface that declares no members for implementers to provide.
 */
namespace Luminar5.Core.Templates.ActiveTemplate
{
    public interface IActiveTemplateModel
    {
    }
}
