/*
 * Code-behind for the login user control that only loads its layout.
 */
using System.Windows.Controls;

namespace Luminar.UI.Views
{
    public partial class LoginView : UserControl
    {
       public LoginView()
       {
            InitializeComponent();
       }
    }
}
