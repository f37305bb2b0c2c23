/*
 * Declares one operation, CreateTemplate, which takes only a name string.
 */
namespace Luminar5.Core.Templates.UserTemplates
{
    public interface ITemplatesCreator
    {
        void CreateTemplate(string name);
    }
}
