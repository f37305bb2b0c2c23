using Luminar.DAM.Core.Models;

namespace Luminar.DAM.Core.Storages
{
    public class DAMStorage
    {
        public IDAMImageModel SelectedModel { get; set; }
    }
}
