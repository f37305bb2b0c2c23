using Common.Core.Interfaces.ImageView;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Interfaces.Cursors;
using Prism.Commands;

namespace Common.Core.DataModels
{
    /// <summary>
    /// How the image view behaves in one module: what it may compare and zoom, what a double click does, which cursor it shows.
    /// </summary>
    public class ControlSettings : IControlSettings
    {
        public ControlSettings()
        {
        }

        public ControlSettings(IDynamicCursor dynamicCursor)
        {
            DynamicCursor = dynamicCursor;
        }

        public IDynamicCursor DynamicCursor { get; }
        public NavigationToViewEnum ControlType { get; set; }
        public bool IsCanCompare { get; set; }
        public bool IsCanQuickCompare { get; set; }
        public bool IsCanZoomOnClick { get; set; }
        public DelegateCommand DoubleClickAction { get; set; }
    }
}
