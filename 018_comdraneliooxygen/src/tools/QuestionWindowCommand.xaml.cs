/*
 * Window whose constructor only loads its XAML layout; no other behavior is defined here.
 */
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools
{
    public partial class QuestionWindowCommand : Window
    {
        public QuestionWindowCommand()
        {
            InitializeComponent();
        }
    }
}
