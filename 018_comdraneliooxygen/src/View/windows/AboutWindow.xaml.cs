using System.Windows;

namespace com.dranelio.oxygen.windows
{
    /// <summary>
    /// Name and version of the program.
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();

            ApplicationTitle.Text = com.dranelio.oxygen.Properties.Resources.MainWindowView_Title;
            ApplicationVersion.Text = "Version " + OxygenApplication.Current.AppVersion;
        }
    }
}
