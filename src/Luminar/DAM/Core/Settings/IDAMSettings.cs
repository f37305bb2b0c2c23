namespace Luminar.DAM.Core.Settings
{
    public interface IDAMSettings
    {
        string LastCatalogPath { get; set; }
    }
}
