using System;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using com.dranelio.logging;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.view;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.oxygen.View;

namespace com.dranelio.oxygen
{
    /// <summary>
    /// The Oxygen admin program: opens the login window first (App.xaml), keeps the session of the
    /// signed-in user and the main window that the login opens.
    /// </summary>
    public partial class OxygenApplication : Application
    {
        private readonly AppClient _appClient = new AppClient();

        /// <summary>
        /// The running application.
        /// </summary>
        public static new OxygenApplication Current
        {
            get { return (OxygenApplication)Application.Current; }
        }

        /// <summary>
        /// Session of the signed-in user: identity, rights, settings.
        /// </summary>
        public AppClient AppClient
        {
            get { return _appClient; }
        }

        /// <summary>
        /// The main window, set by the login once the user is accepted.
        /// </summary>
        public new MainWindowView MainWindow
        {
            get { return base.MainWindow as MainWindowView; }
            set { base.MainWindow = value; }
        }

        /// <summary>
        /// Version of this program, sent to the service at log in.
        /// </summary>
        public Version AppVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// Title of a window of the program, with the version.
        /// </summary>
        public string GetWindowTitle(Window window)
        {
            string title = window is LoginWindow ? com.dranelio.oxygen.Properties.Resources.LoginWindow_Title : com.dranelio.oxygen.Properties.Resources.MainWindowView_Title;

            if (!(window is LoginWindow) && AppClient.AppUser != null && AppClient.AppUser.AdminEquinoxeUser != null)
                return string.Format("{0} {1} - {2}", title, AppVersion, AppClient.AppUser.AdminEquinoxeUser.InternalName);

            return string.Format("{0} {1}", title, AppVersion);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Log.Info("Oxygen {0} - start", AppVersion);

            LoginWindow login = new LoginWindow();
            login.Show();
        }

        /// <summary>
        /// Exceptions raised on the UI thread (the view models rethrow the service faults there as
        /// BusinessException or GuiException) are shown in the exception window; Quit ends the
        /// program.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            IFriendlyException friendly = e.Exception as IFriendlyException ?? new GuiException(e.Exception);
            friendly.DoLog();

            e.Handled = true;

            ExceptionView view = new ExceptionView(friendly);
            if (MainWindow != null && MainWindow.IsVisible)
                view.Owner = MainWindow;

            if (view.ShowDialog() == false)
                Shutdown();
        }
    }
}
