using System;
using System.ComponentModel;
using System.Net.Mail;
using System.Windows;
using com.dranelio.toolkit.wpf.bug;
using com.dranelio.toolkit.wpf.exception;

namespace com.dranelio.oxygen.View
{
    /// <summary>
    /// Interaction logic for ExceptionView.xaml
    /// </summary>
    public partial class ExceptionView : Window
    {
        #region Fields
        private IFriendlyException _exception = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public ExceptionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Specific Constructor
        /// </summary>
        /// <param name="e">Exception to display</param>
        public ExceptionView(IFriendlyException e)
            : this()
        {
            this._exception = e;

            // The dialog's bindings resolve against the exception itself, while the field keeps it
            // for building a report.
            this.DataContext = e;
        }
        #endregion

        #region Events
        /// <summary>
        /// On continue => close and continue
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnContinue_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and returns true to the
            // caller, which means continue.
            this.DialogResult = true;
        }

        /// <summary>
        /// On click on Quit => close and stop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnQuit_Click(object sender, RoutedEventArgs e)
        {
            // False returns to the caller, which means quit. The window closes the same way as
            // Continue.
            this.DialogResult = false;
        }

        /// <summary>
        /// Report / Reset Report exception
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReport_Click(object sender, RoutedEventArgs e)
        {
            // Disabled first so repeated clicks cannot queue several reports for the same
            // exception.
            BtnReport.IsEnabled = false;
            var Report = new BugReport(_exception);
            Report.SendCompleted += Report_SendCompleted;
            // When Send returns false, the report is written locally instead, so it is never lost.
            if (!Report.Send())
            {
                Report.Save();
            }
        }
        #endregion

        /// <summary>
        /// Mail sending result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Report_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A cancelled or failed delivery falls back to saving the report locally. The report
            // is read from UserState, not from the captured local.
            if (e.Cancelled ||
                e.Error != null)
            {
                ((BugReport)e.UserState).Save();
            }
            else
            {
                // Hidden keeps the button's space in the layout, so the dialog does not resize
                // after a successful send.
                this.BtnReport.Visibility = Visibility.Hidden;
            }
            ((BugReport)sender).SendCompleted -= Report_SendCompleted;
        }
    }
}
