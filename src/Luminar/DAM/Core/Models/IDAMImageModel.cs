/*
 * Contract for an image: its id, video flag, path and whether that path is accessible.
 */
using System;

namespace Luminar.DAM.Core.Models
{
    public interface IDAMImageModel
    {
        Guid Guid { get; }

        bool IsVideo { get; }

        string GetImagePath();

        bool GetIsPathAccessible();
    }
}
