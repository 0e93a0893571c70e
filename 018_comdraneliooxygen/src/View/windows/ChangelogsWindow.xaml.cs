using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace com.dranelio.oxygen.windows
{
    /// <summary>
    /// Change logs of the program: the text file Changelogs.txt beside the executable. Shown as a
    /// splash screen it closes at the first click; opened from the menu (IsSplashScreen false) it
    /// closes with its button.
    /// </summary>
    public partial class ChangelogsWindow : Window
    {
        public ChangelogsWindow()
        {
            InitializeComponent();

            ApplicationVersion.Text = com.dranelio.oxygen.Properties.Resources.MainWindowView_Title + " " + OxygenApplication.Current.AppVersion;

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Changelogs.txt");
            if (File.Exists(path))
                Changelogs.Text = File.ReadAllText(path);

            PreviewMouseDown += ChangelogsWindow_PreviewMouseDown;
        }

        public bool IsSplashScreen
        {
            get { return BtnClose.Visibility != Visibility.Visible; }
            set
            {
                BtnClose.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
                WindowStyle = value ? WindowStyle.None : WindowStyle.SingleBorderWindow;
            }
        }

        private void ChangelogsWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsSplashScreen)
                Close();
        }
    }
}
