using Common.Infrastructure.Common.Collections;
using Luminar.DAM.Core.Models;

namespace Luminar.DAM.Core.Storages
{
    /// <summary>
    /// The gallery's selection, kept by the program.
    /// </summary>
    public class DAMStorage
    {
        public IDAMImageModel SelectedModel { get; set; }

        public ConcurrentHashSet<IDAMImageModel> MultiselectedModels { get; set; }
    }
}
