/*
 * Holds a code and its title as two data-contract members that tell listeners when they change.
 * The parameterless constructor leaves both null. The two-argument one writes the fields directly,
 * so building an instance raises no change notification. Later edits go through the setters.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// A results-system code (RSC) attached to a story, with its title.
    /// </summary>
    [DataContract]
    public class RSCCode : BaseAdminPropertyChanged
    {
        #region Constructors

        public RSCCode()
        {
        }

        public RSCCode(string code, string title)
        {
            _code = code;
            _title = title;
        }

        #endregion

        #region Properties

        private string _code;
        /// <summary>
        /// One event-args instance per class serves every Code change on every instance, so raising
        /// the notification allocates nothing.
        /// </summary>
        private static readonly PropertyChangedEventArgs _codePropertyChangedEventArgs = new PropertyChangedEventArgs("Code");
        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                // String inequality compares contents, so setting "A" over "A" raises nothing.
                if (_code != value)
                {
                    _code = value;
                    RaisePropertyChanged(_codePropertyChangedEventArgs);
                }
            }
        }

        private string _title;
        private static readonly PropertyChangedEventArgs _titlePropertyChangedEventArgs = new PropertyChangedEventArgs("Title");
        [DataMember]
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged(_titlePropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
