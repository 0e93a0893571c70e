/*
 * Backs a dialog that asks for log text: the view binds LogTxt and passes its own Window as the
 * parameter of OkCommand or CancelCommand, and each command sets that window's DialogResult and
 * closes it, so the caller learns the choice from DialogResult.
 */
using GalaSoft.MvvmLight.Command;
using System.Windows;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class LogSaveViewModel
    {
        #region Constructor
        public LogSaveViewModel()
        {
            InitializeCommands();
        }

        #endregion

        #region Command related methods
        private void InitializeCommands()
        {
            OkCommand = new RelayCommand<Window>( p => OkButtonClick( p ), p => CanClick() );
            CancelCommand = new RelayCommand<Window>( p => CancelButtonClick( p ), p => CanClick() );
        }

        public RelayCommand <Window>OkCommand { get; private set; }

        public RelayCommand <Window>CancelCommand { get; private set; }

        private void OkButtonClick (Window win)
        {
            // OK does nothing while LogTxt is still empty, so the dialog stays open; a null value
            // does not equal string.Empty and so lets it close.
            if (LogTxt != string.Empty)
            {
                win.DialogResult = true;
                win.Close();
            }
        }
        private void CancelButtonClick(Window win)
        {
            
            // WPF only allows DialogResult to be set on a window shown with ShowDialog and throws
            // otherwise.
            win.DialogResult = false;
            win.Close();
        }

        bool CanClick()
        {
            return true;
        }

        #endregion

        #region View binding properties

        public  const string LogTxtPropertyName = "LogTxt";

        private string _logtxt = string.Empty;
        public string LogTxt
        {
            get
            {
                return _logtxt;
            }

            set
            {
                if (_logtxt == value)
                {
                    return;
                }

                _logtxt = value;
            }
        }
        #endregion
    }
}
