/*
 * Backs an activation window. Bound text properties collect account details, and three lazily
 * created commands register or log in through the injected activation manager, or open a fixed web
 * page. Register needs username, email and church, and login needs username and password. A
 * missing field sets the matching error text without calling the manager. On success the command
 * closes the window through OnRequestClose; otherwise the manager's error message is shown.
 */
using CommunityToolkit.Mvvm.Input;
using DrareRa.Core.Utilities;
using DrareRa.Languages;
using DrareRa.ProActivation;
using System.Windows.Input;

namespace DrareRa.ViewModel
{
    public class ActivateWindowViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the bound properties; each setter returns early on an unchanged
        /// value, so no change notification is raised.
        /// </summary>
        string username, password, email, church, loginError, registerError;
        readonly IActivationManager activationManager;

        public string Username
        {
            get { return username; }
            set
            {
                if (username == value) return;
                username = value;
                OnPropertyChanged("Username");
            }
        }
        public string Password
        {
            get { return password; }
            set
            {
                if (password == value) return;
                password = value;
                OnPropertyChanged("Password");
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                if (email == value) return;
                email = value;
                OnPropertyChanged("Email");
            }
        }
        public string Church
        {
            get { return church; }
            set
            {
                if (church == value) return;
                church = value;
                OnPropertyChanged("Church");
            }
        }

        public string LoginError
        {
            get { return loginError; }
            set
            {
                if (loginError == value) return;
                loginError = value;
                OnPropertyChanged("LoginError");
            }
        }
        public string RegisterError
        {
            get { return registerError; }
            set
            {
                if (registerError == value) return;
                registerError = value;
                OnPropertyChanged("RegisterError");
            }
        }

        /// <summary>
        /// Leaves activationManager unset and DisplayName unchanged; only the other constructor
        /// supplies the manager that the commands call.
        /// </summary>
        public ActivateWindowViewModel() : base() { }

        public ActivateWindowViewModel(IActivationManager activationManager) : base()
        {
            DisplayName = "Activate DrareRa";
            this.activationManager = activationManager;
        }


        #region Commands
        /// <summary>
        /// Built on first access and cached, so every binding gets the same command instance.
        /// </summary>
        ICommand submitNewUserCommand;
        public ICommand SubmitNewUserCommand
        {
            get
            {
                return submitNewUserCommand
                    ?? (submitNewUserCommand = new RelayCommand(() =>
                    {
                        // Cleared first so a failed retry shows only the newest message and a
                        // successful one leaves none.
                        RegisterError = "";
                        // Password is not required here; string.IsNullOrEmpty treats null and ""
                        // alike, but whitespace-only text counts as filled.
                        if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Church))
                        {
                            ActivateResults result = activationManager.Register(Username, Email, Church);
                            if (result.ActivationSuccess)
                            {
                                // Success just asks the owner to close the window; nothing else
                                // from the result is used.
                                OnRequestClose();
                            }
                            else
                            {
                                RegisterError = result.ErrorMessage;
                            }
                        }
                        else
                        {
                            RegisterError = MessageBoxes.MsgBx_RegisterAllFields;
                        }
                    }));
            }
        }

        /// <summary>
        /// Same lazy caching as the register command.
        /// </summary>
        ICommand loginExistingUserCommand;
        public ICommand LoginExistingUserCommand
        {
            get
            {
                return loginExistingUserCommand
                    ?? (loginExistingUserCommand = new RelayCommand(() =>
                    {
                        // Resetting before validation keeps an earlier login failure from
                        // lingering beside a new one.
                        LoginError = "";
                        // Email and church are ignored for login; only username and password are
                        // checked and sent.
                        if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
                        {
                            ActivateResults result = activationManager.Login(Username, Password);
                            if (result.ActivationSuccess)
                            {
                                OnRequestClose();
                            }
                            else
                            {
                                LoginError = result.ErrorMessage;
                            }
                        }
                        else
                        {
                            LoginError = MessageBoxes.MsgBx_LoginAllFields;
                        }

                    }));
            }
        }

        /// <summary>
        /// Cached like the other commands.
        /// </summary>
        ICommand forgotPasswordCommand;
        public ICommand ForgotPasswordCommand
        {
            get
            {
                return forgotPasswordCommand
                    ?? (forgotPasswordCommand = new RelayCommand(() =>
                    {
                        // Opens a fixed address through WebUtilities; none of the entered fields
                        // are passed along.
                        WebUtilities.OpenURLinBrowser("https://worship-vendor.example/user/password");
                    }));
            }
        }
        #endregion
    }
}
