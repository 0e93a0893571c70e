using System.ComponentModel;
using System.Windows;
using com.dranelio.oxygen.viewmodel;

namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// First window of the program, over <see cref="LoginViewModel"/>: the password box is copied
    /// into the view model (a PasswordBox does not bind), and the window closes when the view
    /// model sets CloseWindow once the main window is shown.
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();

            Title = OxygenApplication.Current.GetWindowTitle(this);

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            Closed += (s, e) => ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        public LoginViewModel ViewModel
        {
            get { return (LoginViewModel)DataContext; }
        }

        private void PbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.Password = PbPassword.Password;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == LoginViewModel.CloseWindowPropertyName && ViewModel.CloseWindow)
            {
                Close();
            }
            else if (e.PropertyName == LoginViewModel.PasswordPropertyName && string.IsNullOrEmpty(ViewModel.Password) && PbPassword.Password.Length > 0)
            {
                // A rejected password is cleared by the view model.
                PbPassword.Clear();
            }
        }
    }
}
