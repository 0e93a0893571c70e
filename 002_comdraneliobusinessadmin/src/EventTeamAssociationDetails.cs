/*
 * Pairs an optional group and an optional round for an event–team association, with setters that
 * reject any localized entity whose DataType is not the matching kind.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class EventTeamAssociationDetails : BaseAdminPropertyChanged
    {        
        private static readonly PropertyChangedEventArgs _groupPropertyChangedEventArgs = new PropertyChangedEventArgs("Group");

        private IAdminLocalized _group;

        /// <summary>
        /// Because DataMember sits on the property, DataContractSerializer deserialization goes
        /// through this setter and hits the same type check.
        /// </summary>
        [DataMember]
        public IAdminLocalized Group
        {
            get
            {
                return _group;
            }
            set
            {
                if (_group != value)
                {
                    // Null is accepted to clear the value; a wrong-type value throws before the
                    // field is written, so the old value stays and nothing is raised. For example,
                    // passing a Round here throws with "Group" as the parameter name.
                    if (value != null && value.DataType != AdminDataType.Group)
                    {
                        throw new ArgumentException("Group expected, received " + value.DataType, "Group");
                    }

                    _group = value;
                    RaisePropertyChanged(_groupPropertyChangedEventArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs _roundPropertyChangedEventArgs = new PropertyChangedEventArgs("Round");

        private IAdminLocalized _round;
        [DataMember]
        public IAdminLocalized Round
        {
            get
            {
                return _round;
            }
            set
            {
                if (_round != value)
                {
                    // Same guard as Group, with the expected and rejected kinds swapped.
                    if (value != null && value.DataType != AdminDataType.Round)
                    {
                        throw new ArgumentException("Round expected, received " + value.DataType, "Round");
                    }

                    _round = value;
                    RaisePropertyChanged(_roundPropertyChangedEventArgs);
                }
            }
        }


        public EventTeamAssociationDetails()
            : base()
        {

        }
    }
}
