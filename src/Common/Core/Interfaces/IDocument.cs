/*
 * Gives a document's layers service, whose methods take the document back.
 */
namespace Common.Core.Interfaces
{
    public interface IDocument
    {
        ILayersService LayersService { get; }
    }
}
