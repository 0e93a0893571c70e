/*
 * Signs a user in through an asynchronous user service, lets a pending login be cancelled, and
 * offers a password-recovery panel that asks the service to mail a password. Each request takes a
 * fresh client from OxygenClientHelper and starts a Begin call with a new task Guid, passing the
 * client as async state. The matching callback ends the call, closes the client and ignores
 * replies whose task id no longer matches the stored Guid. Callbacks send UI changes and errors
 * back through _dispatcher at ApplicationIdle priority, and the bound properties report each
 * change.
 */
using System;
using System.IdentityModel.Tokens;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.view;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Visibility = System.Windows.Visibility;

namespace com.dranelio.oxygen.viewmodel
{
    public class LoginViewModel: BaseOxygenViewModel
    {
        /// <summary>
        /// Holds no logic; all commands are built in the InitializeCommands override instead.
        /// </summary>
        public LoginViewModel()
        {

        }
        #region Fields
        /// <summary>
        /// Generated once when the class is first used, so its value differs on every run of the
        /// application and cannot be persisted or compared across processes.
        /// </summary>
        public static readonly Guid OpenViewToken = Guid.NewGuid();
        /// <summary>
        /// Task id of the latest password-recovery request; OnEndRecoverUserPassword drops any
        /// reply carrying another id, so only the newest SendPassword call can show a confirmation.
        /// </summary>
        private Guid _currentUserTask;

        /// <summary>
        /// The <see cref="ErrorBarEnabled" /> property's name.
        /// </summary>
        public const string ErrorBarEnabledPropertyName = "ErrorBarEnabled";

        private bool _ErrorBarEnabled;

        /// <summary>
        /// The <see cref="ProgressBarEnabled" /> property's name.
        /// </summary>
        public const string ProgressBarEnabledPropertyName = "ProgressBarEnabled";

        /// <summary>
        /// Together with _CancelBtnEnabled, switched on by LoginApp while a login call is pending
        /// and switched off again by RestoreButtonState or the start-up error path.
        /// </summary>
        private bool _ProgressBarEnabled;

        /// <summary>
        /// The <see cref="CancelBtnEnabled" /> property's name.
        /// </summary>
        public const string CancelBtnEnabledPropertyName = "CancelBtnEnabled";

        private bool _CancelBtnEnabled;

        private string _myUserName = string.Empty;

        /// <summary>
        /// The <see cref="UserName" /> property's name.
        /// </summary>
        public const string UserNamePropertyName = "UserName";

        /// <summary>
        /// Cleared by RestoreButtonState only after a rejected login or a message-security failure;
        /// a cancel or an unexpected start-up error keeps the typed value.
        /// </summary>
        private string _myPassword = string.Empty;

        /// <summary>
        /// The <see cref="Password" /> property's name.
        /// </summary>
        public const string PasswordPropertyName = "Password";

        /// <summary>
        /// The <see cref="LoginGridVisibility" /> property's name.
        /// </summary>
        public const string LoginGridVisibilityPropertyName = "LoginGridVisibility";

        /// <summary>
        /// Has no initializer, so it holds the enum default Visibility.Visible (value 0): the login
        /// panel starts shown while the recovery panel below starts collapsed, and ReminderPassword
        /// and GotoLogin always switch the two together.
        /// </summary>
        private Visibility _myLoginGridVisibility;
        /// <summary>
        /// The <see cref="RecoverPasswordGridVisibility" /> property's name.
        /// </summary>
        public const string RecoverPasswordGridVisibilityPropertyName = "RecoverPasswordGridVisibility";

        private Visibility _myRecoverPasswordGridVisibility = Visibility.Collapsed;

        /// <summary>
        /// The <see cref="UserLoginRevover" /> property's name.
        /// </summary>
        public const string UserLoginRevoverPropertyName = "UserLoginRevover";

        private string _myUserLoginRevover = string.Empty;

        /// <summary>
        /// The <see cref="EmailRevover" /> property's name.
        /// </summary>
        public const string EmailRevoverPropertyName = "EmailRevover";

        private string _myEmailRevover = string.Empty;

        /// <summary>
        /// The <see cref="isEnabledSendPasswordBtn" /> property's name.
        /// </summary>
        public const string isEnabledSendPasswordBtnPropertyName = "isEnabledSendPasswordBtn";

        /// <summary>
        /// Starts true; only UpdateUserInterfaceAfterPasswordRecovery sets it false, and the send
        /// failure paths set it back to true.
        /// </summary>
        private bool _isEnabledSendPasswordBtn = true;

        /// <summary>
        /// The <see cref="CloseWindow" /> property's name.
        /// </summary>
        public const string CloseWindowPropertyName = "CloseWindow";

        /// <summary>
        /// Set only to true, by UpdateUserInterface after the main window is shown; its change
        /// notification is what a view can watch to close the login window.
        /// </summary>
        private bool _myCloseWindow;

        /// <summary>
        /// The <see cref="IsButtonLoginVisible" /> property's name.
        /// </summary>
        public const string IsButtonLoginVisiblePropertyName = "IsButtonLoginVisible";

        /// <summary>
        /// Hidden by LoginApp as soon as a request starts and shown again by RestoreButtonState or
        /// by the failure paths.
        /// </summary>
        private bool _isButtonLoginVisible = true;

        /// <summary>
        /// Task id of the current login attempt, replaced on every LoginApp call and passed to
        /// BeginCancelLogin by Cancel; OnAdminUserServiceClientEndLogin acts only on a reply with
        /// this id.
        /// </summary>
        private Guid _currentUserValidationTask;
        #endregion


        #region Properties
       
        /// <summary>
        /// Sets and gets the ErrorBarEnabled property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool ErrorBarEnabled
        {
            get
            {
                return _ErrorBarEnabled;
            }

            set
            {
                // Returning early on an equal value keeps PropertyChanged from firing when nothing
                // changed; every setter below follows the same pattern, and for the string
                // properties == compares contents, not references.
                if (_ErrorBarEnabled == value)
                {
                    return;
                }

                _ErrorBarEnabled = value;
                RaisePropertyChanged(ErrorBarEnabledPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the ProgressBarEnabled property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool ProgressBarEnabled
        {
            get
            {
                return _ProgressBarEnabled;
            }

            set
            {
                if (_ProgressBarEnabled == value)
                {
                    return;
                }

                _ProgressBarEnabled = value;
                RaisePropertyChanged(ProgressBarEnabledPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the CancelBtnEnabled property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool CancelBtnEnabled
        {
            get
            {
                return _CancelBtnEnabled;
            }

            set
            {
                if (_CancelBtnEnabled == value)
                {
                    return;
                }

                _CancelBtnEnabled = value;
                RaisePropertyChanged(CancelBtnEnabledPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the UserName property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string UserName
        {
            get
            {
                return _myUserName;
            }

            set
            {
                if (_myUserName == value)
                {
                    return;
                }

                _myUserName = value;
                RaisePropertyChanged(UserNamePropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the Password property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Password
        {
            get
            {
                return _myPassword;
            }

            set
            {
                if (_myPassword == value)
                {
                    return;
                }

                _myPassword = value;
                RaisePropertyChanged(PasswordPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the LoginGridVisibility property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Visibility LoginGridVisibility
        {
            get
            {
                return _myLoginGridVisibility;
            }

            set
            {
                if (_myLoginGridVisibility == value)
                {
                    return;
                }

                _myLoginGridVisibility = value;
                RaisePropertyChanged(LoginGridVisibilityPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the RecoverPasswordGridVisibility property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public Visibility RecoverPasswordGridVisibility
        {
            get
            {
                return _myRecoverPasswordGridVisibility;
            }

            set
            {
                if (_myRecoverPasswordGridVisibility == value)
                {
                    return;
                }

                _myRecoverPasswordGridVisibility = value;
                RaisePropertyChanged(RecoverPasswordGridVisibilityPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the UserLoginRevover property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string UserLoginRevover
        {
            get
            {
                return _myUserLoginRevover;
            }

            set
            {
                if (_myUserLoginRevover == value)
                {
                    return;
                }

                _myUserLoginRevover = value;
                RaisePropertyChanged(UserLoginRevoverPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the EmailRevover property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EmailRevover
        {
            get
            {
                return _myEmailRevover;
            }

            set
            {
                if (_myEmailRevover == value)
                {
                    return;
                }

                _myEmailRevover = value;
                RaisePropertyChanged(EmailRevoverPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the isEnabledSendPasswordBtn property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool isEnabledSendPasswordBtn
        {
            get
            {
                return _isEnabledSendPasswordBtn;
            }

            set
            {
                if (_isEnabledSendPasswordBtn == value)
                {
                    return;
                }

                _isEnabledSendPasswordBtn = value;
                RaisePropertyChanged(isEnabledSendPasswordBtnPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the CloseWindow property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return _myCloseWindow;
            }

            set
            {
                if (_myCloseWindow == value)
                {
                    return;
                }

                _myCloseWindow = value;
                RaisePropertyChanged(CloseWindowPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the IsButtonLoginVisible property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsButtonLoginVisible
        {
            get
            {
                return _isButtonLoginVisible;
            }

            set
            {
                if (_isButtonLoginVisible == value)
                {
                    return;
                }

                _isButtonLoginVisible = value;
                RaisePropertyChanged(IsButtonLoginVisiblePropertyName);
            }
        }

        public RelayCommand ReminderPasswordCommand
        {
            get; private set;
        }

        public RelayCommand QuitCommand
        {
            get; private set;
        }

        public RelayCommand CancelCommand
        {
            get; private set;
        }

        public RelayCommand LoginCommand
        {
            get; private set;
        }

        public RelayCommand GotoLoginCommand
        {
            get; private set;
        }

        public RelayCommand SendPasswordCommand
        {
            get; private set;
        }
        #endregion




        #region Methods

        /// <summary>
        /// Creates all six commands; each CanExecute delegate returns true, so no command disables
        /// itself, and what the user may do is carried by the boolean and Visibility properties
        /// instead.
        /// </summary>
        protected override void InitializeCommands()
        {
            ReminderPasswordCommand = new RelayCommand(ReminderPassword, CanReminderPassword);
            QuitCommand = new RelayCommand(QuitApp, CanQuit);
            CancelCommand = new RelayCommand(Cancel, CanCancel);
            LoginCommand = new RelayCommand(LoginApp, CanLogin);
            GotoLoginCommand = new RelayCommand(GotoLogin, () => true);
            SendPasswordCommand = new RelayCommand(SendPassword, CanSendPassword);
        }

        /// <summary>
        /// Fonction a appeler en fin de validation de login
        /// </summary>
        private void OnAdminUserServiceClientEndLogin(IAsyncResult asyncResult)
        {
            // Stays false unless the service answered without error but without a usable user;
            // only in that case does RestoreButtonState clear the typed password.
            bool wrongLogin = false;
            // The client handed to BeginLogin as async state is recovered here so the same
            // instance ends the call and is closed in finally.
            OxygenUserServiceClient webServiceClient = asyncResult.AsyncState as OxygenUserServiceClient;
            try
            {
                //Récupération du résultat de l'appel asynchrone
                var result = webServiceClient.EndLogin(asyncResult);

                // A reply from an older attempt, or one the service marked cancelled, is dropped,
                // though finally still restores the buttons. Example: attempt A is started and
                // cancelled, then attempt B starts; A's late reply carries A's Guid, which no
                // longer equals _currentUserValidationTask, so it is ignored.
                if (result.TaskId == _currentUserValidationTask && !result.Cancelled)
                {
                    // Throwing inside the dispatched delegate raises the BusinessException on the
                    // dispatcher thread, where it reaches that thread's unhandled-exception
                    // handling instead of staying on the callback thread.
                    if (result.Error != null)
                        //Envoi d'une erreur
                        _dispatcher.BeginInvoke(((Action<ExceptionFault>)(error => { throw new BusinessException(new System.ServiceModel.FaultException<ExceptionFault>(error)); })), DispatcherPriority.ApplicationIdle, result.Error);

                    else
                    {

                        // The user is accepted only when a result came back with an
                        // AdminEquinoxeUser whose NetsportId is not -1; a missing user and an id
                        // of -1 are both treated as wrong credentials.
                        if(result.Result != null && result.Result.AdminEquinoxeUser!=null && result.Result.AdminEquinoxeUser.NetsportId != -1){
                            _dispatcher.BeginInvoke(new Action<OxygenUser>(UpdateUserInterface), DispatcherPriority.ApplicationIdle, result.Result);
                        }
                        else
                        {
                            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                            {
                                MsgBoxService.ShowWarning("Login ou mot de passe incorrect.");
                            }));
                            // Set right away on the callback thread, and set again when the queued
                            // RestoreButtonState runs.
                            IsButtonLoginVisible = true;
                            wrongLogin = true;

                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure in EndLogin or in the checks above is rethrown as a GuiException on
                // the dispatcher thread.
                _dispatcher.BeginInvoke(((Action<Exception>)(error => { throw new GuiException(error); })), DispatcherPriority.ApplicationIdle, exception);
            }
            finally
            {
                // Queued for every outcome, so the progress bar and cancel button turn off and the
                // login button returns even after errors or ignored replies.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<bool>(RestoreButtonState), wrongLogin);
                // Each login takes its own client from GetClient, so it is closed here whatever
                // the outcome.
                OxygenClientHelper<OxygenUserServiceClient>.CloseClient(webServiceClient);

                Log.Info("LoginViewModel - End LoginApp");
            }
        }

        /// <summary>
        /// Runs on the dispatcher. Example: a rejected login passes true, so Password becomes empty
        /// and the busy indicators reset; a cancel passes false, so the typed password stays.
        /// </summary>
        private void RestoreButtonState (bool wrongLogin)
        {
            if (wrongLogin)
                Password = string.Empty;
            ProgressBarEnabled = false;
            CancelBtnEnabled = false;
            IsButtonLoginVisible = true;
        }

        /// <summary>
        /// Applies a second check after the service reply: the user also needs a profile whose Id
        /// is not -1. It runs through the dispatcher because it creates and shows a window.
        /// </summary>
        private void UpdateUserInterface(OxygenUser user)
        {
            try
            {
                if (user.Profile != null && user.Profile.Id != -1)
                {
                    ((OxygenApplication) System.Windows.Application.Current).AppClient.AppUser = user;
                    PartnerCodes.Process();

                    ((OxygenApplication) System.Windows.Application.Current).MainWindow = new MainWindowView();
                    ((OxygenApplication) System.Windows.Application.Current).MainWindow.Show();
                    // Set after the main window is shown, so the signal to close this window comes
                    // only once the replacement window exists.
                    CloseWindow = true;
                }

                else
                {
                    MsgBoxService.ShowWarning("You have no right to use Oxygen.");
                    // A user without a valid profile ends the whole application instead of
                    // returning to the login panel.
                    System.Windows.Application.Current.Shutdown();
                }


            }
            catch (Exception e )
            {
                // A failure while storing the user or opening the main window shows only its
                // message; CloseWindow is set at the end of the try, so this window stays open.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action( () =>
                {
                    MsgBoxService.ShowError(e.Message);
                }));


            }
        }


        private bool CanReminderPassword()
        {
            return true;
        }
        /// <summary>
        /// Shows the recovery panel and collapses the login panel; GotoLogin does the reverse.
        /// </summary>
        private void ReminderPassword()
        {
            RecoverPasswordGridVisibility = Visibility.Visible;
            LoginGridVisibility = Visibility.Collapsed;
        }

        private bool CanCancel()
        {
            return true;
        }
        /// <summary>
        /// Asks the service to cancel the attempt identified by _currentUserValidationTask. The
        /// Guid is not replaced, so a login reply that still arrives matches by id and its
        /// Cancelled flag decides whether it is used.
        /// </summary>
        private void Cancel()
        {
            OxygenUserServiceClient webServiceClient= null;

            try
            {
                Log.Info("LoginViewModel - begin Cancel login");

                // A separate client is taken for the cancel call and passed as async state, so
                // OnEndCancelLogin ends the call and closes it.
                webServiceClient = OxygenClientHelper<OxygenUserServiceClient>.GetClient();
                webServiceClient.BeginCancelLogin(_currentUserValidationTask, OnEndCancelLogin, webServiceClient);
            }
            catch (Exception e)
            {

                // Only failures while starting the cancel call land here; errors from the call
                // itself are handled in OnEndCancelLogin.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action( () =>
                {
                    MsgBoxService.ShowError(e.Message);
                }));
            }
        }
        private void OnEndCancelLogin (IAsyncResult asyncResult)
        {
            OxygenUserServiceClient webServiceClient = asyncResult.AsyncState as OxygenUserServiceClient;
            try
            {
                var result = webServiceClient.EndCancelLogin(asyncResult);
                // On a service-side error the BusinessException is raised on the dispatcher
                // thread, and the buttons are not restored on this path.
                if (result.Error != null)
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, ((Action<ExceptionFault>)(error => { throw new BusinessException(new System.ServiceModel.FaultException<ExceptionFault>(error)); })), result.Error);
                else
                {
                    // Passes false, so the typed password survives a cancel while the progress bar
                    // and cancel button turn off.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<bool>
                    (RestoreButtonState), false);
                }
            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, ((Action<Exception>)(error => { throw new GuiException(error); })), exception);
            }
            finally
            {
                OxygenClientHelper<OxygenUserServiceClient>.CloseClient(webServiceClient);
                Log.Info("LoginViewModel - End Cancel login");
            }
        }

        private bool CanQuit()
        {
            return true;
        }
        /// <summary>
        /// Shuts the application down directly; a pending login is not cancelled first.
        /// </summary>
        private void QuitApp()
        {
            System.Windows.Application.Current.Shutdown();
        }

        private bool CanLogin()
        {
            return true;
        }
        /// <summary>
        /// Starts one login attempt. It switches the UI to its busy state, stores the credentials,
        /// creates a new task id and begins the asynchronous call, whose outcome arrives in
        /// OnAdminUserServiceClientEndLogin.
        /// </summary>
        private void LoginApp()
        {
            OxygenUserServiceClient webServiceClient = null;
            try
            {
                Log.Info("LoginViewModel - Begin LoginApp");
                IsButtonLoginVisible = false;

                //Passage en mode animation
                ErrorBarEnabled = false;
                CancelBtnEnabled = true;
                ProgressBarEnabled = true;

                // The credentials are placed on ServiceClients.Repository before GetClient runs,
                // built from the same UserName and Password that go into the login parameters.
                ServiceClients.Repository.Credentials = new UserNameSecurityToken(userName: this.UserName, password: this.Password);

                //Récupération du client du service d'activation
                _currentUserValidationTask = Guid.NewGuid();

                // The Guid created just above travels with the call, so the callback can tell this
                // attempt's reply from replies to earlier ones.
                webServiceClient = OxygenClientHelper<OxygenUserServiceClient>.GetClient();

                // The plain Password property is passed as the password. The
                // running application version is sent along with it.
                webServiceClient.BeginLogin(new LoginParameters(login: this.UserName, password: this.Password, version: ((OxygenApplication)System.Windows.Application.Current).AppVersion.ToString()), _currentUserValidationTask, OnAdminUserServiceClientEndLogin, webServiceClient);
            }
            catch (System.ServiceModel.Security.MessageSecurityException exp)
            {
                // A message-security failure while starting the call is logged, and the UI is
                // reset with true, which also clears the password.
                Log.Error("LoginViewModel - LoginApp error", exp);

                // Queued on Dispatcher.CurrentDispatcher, the dispatcher of the thread running
                // LoginApp, rather than on _dispatcher.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<bool>(RestoreButtonState), true);

                // On this path no callback runs, so the client is closed here rather than in
                // OnAdminUserServiceClientEndLogin.
                OxygenClientHelper<OxygenUserServiceClient>.CloseClient(webServiceClient);
                IsButtonLoginVisible = true;
            }
            catch (Exception ex)
            {
                // Any other start-up failure shows its message and puts the UI in its error state:
                // the login button returns, the error bar turns on, the busy indicators turn off,
                // and the password is kept.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    MsgBoxService.ShowError(ex.Message);
                    IsButtonLoginVisible = true;
                    ErrorBarEnabled = true;
                    CancelBtnEnabled = false;
                    ProgressBarEnabled = false;

                }));
            }
        }
        private void GotoLogin()
        {
            RecoverPasswordGridVisibility = Visibility.Collapsed ;
            LoginGridVisibility = Visibility.Visible;
        }

        private bool CanSendPassword()
        {
            return true;
        }
        /// <summary>
        /// Requests a password mail. Both fields must be filled, the email must pass IsValidEmail
        /// and then the domain pattern; each failed check shows a warning and returns without
        /// calling the service.
        /// </summary>
        private void SendPassword()
        {
            try
            {
                Log.Info("LoginViewModel - Begin RecoverPassword");

                // IsNullOrEmpty lets whitespace through, so a login of a single space passes here
                // and is sent to the service.
                if (!string.IsNullOrEmpty(UserLoginRevover) && !string.IsNullOrEmpty(EmailRevover))
                {
                    if (!IsValidEmail(EmailRevover))
                    {
                        // The title also serves as the message text of this warning.
                        string title = "Invalid Email Format";
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            MsgBoxService.ShowWarning(title, title);
                        }));
                        return;
                    }
                    // The pattern is unanchored, and its dot is a regex wildcard. Any address that
                    // contains "@dranelio" followed by at least one more character passes this
                    // check.
                    Regex r = new Regex("@dranelio.", RegexOptions.Compiled | RegexOptions.Singleline);
                    if (!r.IsMatch(EmailRevover))
                    {
                        string title = "Not registered dranelio email.";
                        string message = "You can not receive your password because your email address is not registered as an dranelio email address. Please contact your network admin to get your password.";
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
            
                            MsgBoxService.ShowWarning(title, message);
                        }));
                        return;
                    }

                    // Each request gets a new recovery task id; only the reply carrying it may
                    // show the confirmation.
                    _currentUserTask = Guid.NewGuid();
                    OxygenUserServiceClient webServiceClient = null;
                    try
                    {
                        
                        webServiceClient = OxygenClientHelper<OxygenUserServiceClient>.GetClient();
                        // The client travels as async state so OnEndRecoverUserPassword can end
                        // the call and close it.
                        webServiceClient.BeginRecoverUserPassword(new RecoverUserPasswordParameters(login: UserLoginRevover, mail: EmailRevover), _currentUserTask, OnEndRecoverUserPassword, webServiceClient);
                    }
                    catch (System.ServiceModel.Security.MessageSecurityException )
                    {
                        // A message-security failure shows the "wrong information" warning and
                        // enables the send button again, because the argument is false.
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<bool>(RestoreButtonStateRecoverPassword), false);

                    }
                    catch (Exception)
                    {
                        // Any other failure while starting the call only re-enables the send
                        // button, without showing a message.
                        isEnabledSendPasswordBtn = true;
                    }
                }
                else
                {
                    // Reached when the login, the email or both are null or empty.
                    string title = "Missing Information";
                    string message = "Login and email can not be empty.";
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
        
                        MsgBoxService.ShowWarning(title, message);
                    }));
                }
            }
            catch (Exception e)
            {
                // Catches whatever the inner blocks do not handle, such as a failure in
                // IsValidEmail or in building the Regex, and shows its message.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    MsgBoxService.ShowError(e.Message);

                }));    
            }
            finally
            {
                Log.Info("LoginViewModel - End SendPassword");
            }
        }

        public static bool IsValidEmail(string strIn)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strIn, @"^(?("")("".+?""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");
        }


        private void OnEndRecoverUserPassword(IAsyncResult asyncResult)
        {
            OxygenUserServiceClient webServiceClient = asyncResult.AsyncState as OxygenUserServiceClient;

            try
            {
                //Récupération du résultat de l'appel asynchrone
                var result = webServiceClient.EndRecoverUserPassword(asyncResult);


                // Uses the same filter as the login callback: a reply for an older request, or one
                // marked cancelled, does nothing.
                if (result.TaskId == _currentUserTask && !result.Cancelled)
                {
                    if (result.Error != null)

                        //Envoi d'une erreur
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, ((Action<ExceptionFault>)(error => { throw new BusinessException(new System.ServiceModel.FaultException<ExceptionFault>(error)); })), result.Error);

                    else
                    {
                        // Only a true result shows the confirmation; false produces no message and
                        // leaves the send button as it was.
                        if (result.Result == true)
                            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(UpdateUserInterfaceAfterPasswordRecovery));
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures while ending the call are raised as a GuiException on the dispatcher
                // thread, and the send button keeps its state.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, ((Action<Exception>)(error => { throw new GuiException(error); })), exception);
            }
            finally
            {
                // The client is closed whatever the outcome, because each request took its own.
                OxygenClientHelper<OxygenUserServiceClient>.CloseClient(webServiceClient);

                Log.Info("LoginViewModel - End RecoverPassword");
            }
        }

        /// <summary>
        /// Already runs on the dispatcher. It queues the message box as a further dispatcher item,
        /// then disables the send button, which stays disabled while the recovery panel remains in
        /// use.
        /// </summary>
        private void UpdateUserInterfaceAfterPasswordRecovery()
        {
            string strTitle, strMessage;
            strTitle = "Password sent confirmation";
            strMessage = "You password has been sent.";

            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                MsgBoxService.ShowWarning(strTitle, strMessage);
            }));

            isEnabledSendPasswordBtn = false;
        }

        /// <summary>
        /// When isSuccess is false, a warning is shown. In either case the button is enabled
        /// exactly when isSuccess is false. For example, the call with false from the
        /// security-failure path shows the warning and leaves the button enabled.
        /// </summary>
        private void RestoreButtonStateRecoverPassword (bool isSuccess)
        {
            if (!isSuccess )
            {
                string strTitle, strMessage;
                strTitle = "Wrong information";
                strMessage = "One information is maybe not correct. Are you sure of your login et your email ?";
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    MsgBoxService.ShowWarning(strTitle, strMessage);
                }));
            }
            isEnabledSendPasswordBtn = !isSuccess;

        }

        #endregion


    }
}
