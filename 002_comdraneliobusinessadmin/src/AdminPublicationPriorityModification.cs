/*
 * Pairs a publication priority with the kind of modification applied to it, as a serializable,
 * change-notifying record. The constructor assigns through both setters, so the null check on
 * PublicationPriority applies from construction onward.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPublicationPriorityModification : BaseAdminPropertyChanged
    {
        private PublicationPriorityModificationType _type;
        private AdminPublicationPriority _publicationPriority;

        public AdminPublicationPriorityModification(PublicationPriorityModificationType type, AdminPublicationPriority publicationPriority)
        {
            // Type is set first; if it equals the enum's default value, the change test fails and
            // no event is raised.
            Type = type;
            PublicationPriority = publicationPriority;
        }
        
        [DataMember]
        public PublicationPriorityModificationType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged(_typePropertyChangedEventArgs);
                }
            }
        }
        
        [DataMember]
        public AdminPublicationPriority PublicationPriority
        {
            get { return _publicationPriority; }
            set
            {
                // The null check runs before the change test, so a modification can never hold a
                // null priority, even while the field is still null.
                if (value == null) throw new ArgumentNullException("PublicationPriority");
                
                if (_publicationPriority != value)
                {
                    _publicationPriority = value;
                    RaisePropertyChanged(_publicationPriorityPropertyChangedEventArgs);
                }
            }
        }

        public override string ToString()
        {
            // Embeds the priority's own ToString, so the output carries its NetsportStoryId and
            // OrderDate.
            return "Type: " + _type + " PublicationPriority: " + _publicationPriority;
        }

        private static readonly PropertyChangedEventArgs _typePropertyChangedEventArgs = new PropertyChangedEventArgs("Type");
        private static readonly PropertyChangedEventArgs _publicationPriorityPropertyChangedEventArgs = new PropertyChangedEventArgs("PublicationPriority");
    }
}
