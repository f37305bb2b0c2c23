/*
 * Payload wrapper that holds the selected image model for the selection-changed event.
 */
using Luminar.DAM.Core.Models;

namespace Luminar.DAM.Core.DataModels
{
    public class SelectedImageChangedParameters
    {
        public IDAMImageModel SelectedModel { get; set; }
    }
}
