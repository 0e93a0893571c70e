/*
 * Data-contract keyword with an id, a non-null text value and an automatic flag. Each property
 * raises a change notification only when its value actually changes. Both constructors go through
 * the setters, so the null check and the notifications also apply during construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminKeyword : BaseAdminPropertyChanged
    {
        #region Fields

        private int _id;
        private string _value;
        private bool _isAutomatic;

        private static readonly PropertyChangedEventArgs _idPropertyChangedEventArgs = new PropertyChangedEventArgs("Id");
        private static readonly PropertyChangedEventArgs _valuePropertyChangedEventArgs = new PropertyChangedEventArgs("Value");
        private static readonly PropertyChangedEventArgs _isAutomaticPropertyChangedEventArgs = new PropertyChangedEventArgs("IsAutomatic");

        #endregion

        #region Constructors

        /// <summary>
        /// Shorthand that fills in Id -1 and IsAutomatic false. For example, new AdminKeyword("x")
        /// gives Id -1, Value x and IsAutomatic false.
        /// </summary>
        public AdminKeyword(string value)
            :this(-1, value, false)
        {
        }

        /// <summary>
        /// The fields start at 0 and false, so passing id 0 or isAutomatic false fires no
        /// notification for that property. A successful Value assignment always fires once, because
        /// Value starts as null.
        /// </summary>
        public AdminKeyword(int id, string value, bool isAutomatic)
        {
            Id = id;
            Value = value;
            IsAutomatic = isAutomatic;
        }

        #endregion

        #region Public Properties

        [DataMember]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    RaisePropertyChanged(_idPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Null is rejected. String inequality compares content, so assigning equal text
                // raises nothing.
                if (value == null)
                {
                    throw new ArgumentNullException("Value");
                }
                else if(_value != value)
                {
                    _value = value;
                    RaisePropertyChanged(_valuePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public bool IsAutomatic
        {
            get
            {
                return _isAutomatic;
            }
            set
            {
                if (_isAutomatic != value)
                {
                    _isAutomatic = value;
                    RaisePropertyChanged(_isAutomaticPropertyChangedEventArgs);
                }
            }
        }

        #endregion
    }
}
