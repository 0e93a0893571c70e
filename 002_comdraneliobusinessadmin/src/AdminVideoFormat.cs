/*
 * Carries one video format's serializable state. Identity, description and step progress are fixed
 * at construction. Url and IsModified notify listeners only on an actual change. File size,
 * duration and checksum are plain settable fields.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
    public class AdminVideoFormat : BaseAdminPropertyChanged {
        private string _url;
        private bool _isModified;
        /// <summary>
        /// Arguments are stored exactly as passed, so nothing relates currentStep to totalSteps;
        /// for example (3, "Encode", 5) is simply kept as step 3 of 5.
        /// </summary>
        public AdminVideoFormat(int formatId, string description, byte currentStep, string stepName, byte totalSteps) {
            FormatId = formatId;
            Description = description;
            CurrentStep = currentStep;
            StepName = stepName;
            TotalSteps = totalSteps;
        }

        [DataMember]
        public int FormatId { get; private set;}

        [DataMember]
        public string Description { get; private set; }

        [DataMember]
        public string Url {
            get { return _url; }
            set {
                // String equality decides, so reassigning identical text, or null over null,
                // raises nothing.
                if (_url != value) {
                    _url = value;
                    RaisePropertyChanged(_urlPropertyChangedEventArgs);
                }
            }
        }
        static readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs = new PropertyChangedEventArgs("Url");

        [DataMember]
        public bool IsModified {
            get { return _isModified; }
            set {
                if (_isModified != value) {
                    _isModified = value;
                    RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
                }
            }
        }
        static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");

        [DataMember]
        public byte CurrentStep { get; private set; }

        [DataMember]
        public string StepName { get; private set; }

        [DataMember]
        public byte TotalSteps { get; private set; }

        /// <summary>
        /// Unlike Url and IsModified, these three setters raise no change notification.
        /// </summary>
        [DataMember]
        public long FileSize { get; set; }

        [DataMember]
        public int Duration { get; set; }

        [DataMember]
        public string Md5Checksum { get; set; }
    }
}
