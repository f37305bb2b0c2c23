/*
 * Exposes the zoomable control's size as a WPF Size in double units.
 */
using System.Windows;

namespace Common.Core.Interfaces.ImageView
{
    public interface IZoomImageViewModel
    {
        Size ControlSize { get; }
    }
}
