using System;

namespace Luminar.DAM.Core.Models
{
    public interface IDAMImageModel
    {
        Guid Guid { get; }

        string GetImagePath();
    }
}
