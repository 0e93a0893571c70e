/*
 * Window that shows a given message in its Warning element and closes when its close button is
 * clicked.
 */
using System.Windows;

namespace com.dranelio.oxygen.tools
{
    public partial class MessageBoxView : Window
    {
        public MessageBoxView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor so the XAML elements exist before Warning is set.
        /// </summary>
        public MessageBoxView(string text)
            : this()
        {
            Warning.Text = text;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
