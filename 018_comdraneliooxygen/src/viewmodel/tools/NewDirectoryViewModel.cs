/*
 * Backs a dialog that asks for a directory name: the view binds DirName and passes its own Window
 * as the parameter of the OK and Cancel commands, which close that window with DialogResult set to
 * true or false.
 */
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;


namespace com.dranelio.oxygen.viewmodel.tools
{
    public class NewDirectoryViewModel : ViewModelBase
    {
        public NewDirectoryViewModel()
        {
            InitializeCommands();
        }

        #region Command
        private void InitializeCommands()
        {
            this.OkCommand = new RelayCommand<Window>((p) => OkButtonClick(p), (p) => CanClick());
            this.CancelCommand = new RelayCommand<Window>((p) => CancelButtonClick(p), (p) => CanClick());
        }
        #endregion

        #region Properties
        public RelayCommand<Window> OkCommand { get; private set; }
        public RelayCommand<Window> CancelCommand { get; private set; }
        #endregion

        #region "Buttons handlers"
        private void OkButtonClick(Window win)
        {
            // An empty name leaves the dialog open with no feedback; only a non-empty name sets
            // DialogResult true and closes it.
            if (this.DirName != string.Empty)
            {
                win.DialogResult = true;
                win.Close();
            }
        }

        private void CancelButtonClick(Window win)
        {
            win.DialogResult = false;
            win.Close();
        }
        #endregion

        /// <summary>
        /// Always returns true, so neither command is ever disabled by the view model; the
        /// empty-name check happens inside OkButtonClick instead.
        /// </summary>
        private bool CanClick()
        {
            return true;
        }

        #region DirName Property (Begin)
        private string _dirName = string.Empty;

        public const string DirNamePropertyName = "DirName";

        public string DirName
        {
            get
            {
                return _dirName;
            }

            set
            {
                // Skipping an unchanged value avoids a redundant PropertyChanged notification.
                if (_dirName == value)
                {
                    return;
                }

                _dirName = value;

                RaisePropertyChanged(DirNamePropertyName);
            }
        }
        #endregion
    }
}
