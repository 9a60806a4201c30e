/*
 * Code-behind for the login window: it gives the view model a way to read the password box, and it
 * hides the window instead of closing it, so the same instance can be shown again.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using NinjaPlayerShell.Client.ViewModels;

namespace NinjaPlayerShell.Client.Views
{
    [Export]
    public partial class Login
    {
        public Login()
        {
            this.Closing += Login_Closing;
            this.DataContextChanged +=(sender, e) => 
            {
                if (e.NewValue is INeedPassword view)
                   view.PassWordFunc = () => this.passwordInput.Password;
                // The dialog hides itself when its view model asks to close after a login.
                if (e.NewValue is LoginViewModel vm)
                    vm.CloseRequest.Raised += (s, a) => this.Hide();
            };
            // The handler is attached before InitializeComponent so that a DataContext set during
            // it is also seen.
            InitializeComponent();
        }

        private void Login_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }
    }
}
