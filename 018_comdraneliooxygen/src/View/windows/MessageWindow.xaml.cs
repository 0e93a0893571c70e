using System.Windows;

namespace com.dranelio.oxygen.windows
{
    /// <summary>
    /// Modal message with a title; as a question (third argument true) it also offers Cancel, and
    /// ShowDialog returns true for OK.
    /// </summary>
    public partial class MessageWindow : Window
    {
        public MessageWindow(string title, string message)
            : this(title, message, false)
        {
        }

        public MessageWindow(string title, string message, bool isQuestion)
        {
            InitializeComponent();

            Title = title;
            Message.Text = message;
            BtnCancel.Visibility = isQuestion ? Visibility.Visible : Visibility.Collapsed;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
