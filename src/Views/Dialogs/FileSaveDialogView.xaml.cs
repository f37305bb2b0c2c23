/*
 * Window code-behind whose constructor only loads its XAML-defined layout.
 */
using System.Windows;

namespace Luminar.UI.Views.Dialogs
{
	public partial class FileSaveDialogView
		: Window
	{
		public FileSaveDialogView()
			: base()
		{
			InitializeComponent();
		}
	}
}
