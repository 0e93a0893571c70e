/*
 * Drives a reusable question or message dialog with up to three buttons. The constructors fill the
 * title, message, question and button captions, either from explicit captions or from a
 * DialogBoxType preset, and each caption also decides whether its button is shown. The view passes
 * its Window to the button commands. A click stores a ResultsDialogBox value in Results,
 * translated according to DialogType, and closes the window, so the caller reads Results after the
 * dialog returns.
 */
using GalaSoft.MvvmLight;
using System.Windows;
using GalaSoft.MvvmLight.Command;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class QuestionViewModel : ViewModelBase
    {
        #region properties
        /// <summary>
        /// Results is written only by the button handlers, so if the window is closed another way
        /// it keeps whatever value it already had.
        /// </summary>
        public ResultsDialogBox Results { get; set; }
        public const string TitlePropertyName = "Title";
        private string _title = string.Empty;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title == value)
                    return;

                _title = value;
                RaisePropertyChanged(TitlePropertyName);
            }
        }
        
        public const string MessagePropertyName = "Message";
        private string _message = string.Empty;
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                if (_message == value)
                    return;

                _message = value;
                RaisePropertyChanged(MessagePropertyName);
            }
        }
        
        public const string QuestionPropertyName = "Question";
        private string _question = string.Empty;
        public string Question
        {
            get
            {
                return _question;
            }
            set
            {
                if (_question == value)
                    return;

                _question = value;
                RaisePropertyChanged(QuestionPropertyName);
            }
        }

        
        /// <summary>
        /// DialogType is a plain property with no change notification, and it is read only when the
        /// middle or right button is clicked, to pick which result to report.
        /// </summary>
        public DialogBoxType DialogType { get; set; }

        public string LeftButtonCaption
        {
            get
            {
                return _LeftButtoncaption;
            }
            set
            {
                if (_LeftButtoncaption == value)
                    return;

                _LeftButtoncaption = value;
                RaisePropertyChanged(LeftButtonCaptionPropertyName);
                // IsLeftButtonVisible is computed from the caption, so its change is raised here
                // as well as the caption's own change.
                RaisePropertyChanged(IsLeftButtonVisiblePropertyName);
            }
        }
        
        public const string LeftButtonCaptionPropertyName = "LeftButtonCaption";
        private string _LeftButtoncaption = string.Empty;
        /// <summary>
        /// This is true only when the caption is neither null nor empty. The four-argument
        /// constructor never sets a left caption, so none of its presets show a left button.
        /// </summary>
        public bool IsLeftButtonVisible
        {
            get
            {
                return !string.IsNullOrEmpty(LeftButtonCaption);
            }
        }
        
        public const string IsLeftButtonVisiblePropertyName = "IsLeftButtonVisible";
        
        public bool IsMiddleButtonVisible
        {
            get
            {
                // The same rule applies as for the left button: an empty middle caption, as in the
                // MessageBox preset, hides the middle button.
                return !string.IsNullOrEmpty(MiddleButtonCaption);
            }
        }

        
        public const string IsMiddleButtonVisiblePropertyName = "IsMiddleButtonVisible";
        
        public string MiddleButtonCaption
        {
            get
            {
                return _MiddleButtoncaption;
            }
            set
            {
                if (_MiddleButtoncaption == value)
                    return;

                _MiddleButtoncaption = value;
                RaisePropertyChanged(MiddleButtonCaptionPropertyName);
            }
        }
        
        public const string MiddleButtonCaptionPropertyName = "MiddleButtonCaption";
        private string _MiddleButtoncaption = string.Empty;

        public string RightButtonCaption
        {
            get
            {
                return _RightButtoncaption;
            }
            set
            {
                if (_RightButtoncaption == value)
                    return;

                _RightButtoncaption = value;
                RaisePropertyChanged(RightButtonCaptionPropertyName);
            }
        }
        
        public const string RightButtonCaptionPropertyName = "RightButtonCaption";
        private string _RightButtoncaption = string.Empty;

        #endregion properties

        #region constructors
        /// <summary>
        /// The MVVM Light IoC container uses this constructor when it builds the view model; it
        /// only creates the commands and leaves every text empty.
        /// </summary>
        [GalaSoft.MvvmLight.Ioc.PreferredConstructor]
        public QuestionViewModel()
        {
            InitializeCommands();
        }

        public QuestionViewModel(string title, string desc, string question, string leftbuttoncaption, string middlebuttoncaption, string rightbuttoncaption)
        {
            InitializeCommands();

            Title = title;
            Message = desc;
            Question = question;
            // Explicit captions always mean the Options type, so the middle and right buttons
            // report MiddleButton and RightButton rather than Yes/No or Ok/Cancel.
            DialogType = DialogBoxType.Options;
            LeftButtonCaption = leftbuttoncaption;
            MiddleButtonCaption = middlebuttoncaption;
            RightButtonCaption = rightbuttoncaption;
        }

        public QuestionViewModel(string title, string desc, string question, DialogBoxType dialogType)
        {
            InitializeCommands();

            Title = title;
            Message = desc;
            Question = question;
            DialogType = dialogType;

            // The presets fill only the middle and right captions. Any other DialogBoxType, such
            // as Options, leaves all three captions empty.
            if (dialogType == DialogBoxType.YesNo)
            {
                MiddleButtonCaption = "Yes";
                RightButtonCaption = "No";
            }
            else if (dialogType == DialogBoxType.OkCancel)
            {
                MiddleButtonCaption = "Ok";
                RightButtonCaption = "Cancel";
            }
            else if (dialogType == DialogBoxType.MessageBox)
            {
                // For MessageBox only the right button has a caption. Clicking it reports
                // RightButton, because MessageBox is not one of the translated types.
                MiddleButtonCaption = string.Empty;
                RightButtonCaption = "Close";
            }
        }
        #endregion constructors

        #region command related methods
        private void InitializeCommands()
        {
            // CanClick always returns true, so all three commands can always execute; which
            // buttons appear depends only on their captions.
            LeftButtonCommand = new RelayCommand<Window>(p => LeftButtonClick(p), p => CanClick());
            MiddleButtonCommand = new RelayCommand<Window>(p => MiddleButtonClick(p), p => CanClick());
            RightButtonCommand = new RelayCommand<Window>(p => RightButtonClick(p), p => CanClick());
        }

        public RelayCommand<Window> LeftButtonCommand { get; private set; }

        public RelayCommand<Window> MiddleButtonCommand { get; private set; }

        public RelayCommand<Window> RightButtonCommand { get; private set; }

        private void LeftButtonClick(Window win)
        {
            // The left button has no preset meaning, so it reports the same result whatever
            // DialogType is.
            Results = ResultsDialogBox.LeftButton;
            win.Close();
        }

        private void MiddleButtonClick(Window win)
        {
            // YesNo gives YesButton, OkCancel gives OkButton, and anything else, including Options
            // and MessageBox, gives MiddleButton.
            if (DialogType == DialogBoxType.YesNo)
            {
                // Middle button is the Yes button
                Results = ResultsDialogBox.YesButton;
            }
            else if (DialogType == DialogBoxType.OkCancel)
            {
                Results = ResultsDialogBox.OkButton;
            }
            else
            {
                Results = ResultsDialogBox.MiddleButton;
            }
            // Results is set before the window closes, so code waiting on the dialog sees the
            // final value.
            win.Close();
        }

        private void RightButtonClick(Window win)
        {
            // This mirrors the middle button: YesNo maps to NoButton, OkCancel to CancelButton,
            // and every other type to RightButton.
            if (DialogType == DialogBoxType.YesNo)
            {
                // Right button is the No button
                Results = ResultsDialogBox.NoButton;
            }
            else if (DialogType == DialogBoxType.OkCancel)
            {
                Results = ResultsDialogBox.CancelButton;
            }
            else
            {
                Results = ResultsDialogBox.RightButton;
            }
            win.Close();
        }

        private bool CanClick()
        {
            return true;
        }
        #endregion
    }
}
