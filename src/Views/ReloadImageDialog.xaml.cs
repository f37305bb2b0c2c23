/*
 * Window code-behind that only loads the reload-image dialog's layout.
 */
using System.Windows;

namespace Luminar.UI.Views
{
	public partial class ReloadImageDialog : Window
	{
		public ReloadImageDialog()
		{
			InitializeComponent();
		}
	}
}
