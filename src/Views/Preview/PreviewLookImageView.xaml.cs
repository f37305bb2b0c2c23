/*
 * Previews a look on an image: binds the layout to a new PreviewLookImageViewModel built from the
 * image view, preview notifier and dispatcher.
 */
using Common.Core.Interfaces.ImageView;
using Common.Infrastructure.ApplicationEnvironment;
using Common.PresetsList.Models.Interfaces;
using Luminar.UI.ViewModels.Preview;
using System.Windows.Controls;

namespace Luminar.UI.Views.Preview
{
    public partial class PreviewLookImageView : UserControl
    {
        public PreviewLookImageView(IImageView imageView, ISinglePreviewNotifier previewLookNotifier, IDispatcher dispatcher)
        {
            InitializeComponent();
            DataContext = new PreviewLookImageViewModel(imageView, previewLookNotifier, dispatcher);
        }
    }
}
