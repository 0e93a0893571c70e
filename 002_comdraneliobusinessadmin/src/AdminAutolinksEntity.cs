using System.Runtime.Serialization;
using System.ComponentModel;
using com.dranelio.toolkit; // DataConverter
using com.dranelio.charon;
using com.dranelio.url.v6;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Contains information about AdminAutolinksEntity.
    /// </summary>
    [DataContract]
    public class AdminAutolinksEntity : AdminEntityLocalized
    {
        /// <summary>
        /// PropertyChangedEventArgs related to Count <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _countPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Count");

        /// <summary>
        /// Private member corresponding to Count <see cref="Count"/>.
        /// </summary>
        private int _count;

        /// <summary>
        /// Gets or sets a the Count.
        /// </summary>
        [DataMember]
        public int Count
        {
            get { return _count; }

            // Setting the same count again raises nothing. Zero matches the field default, so a
            // zero count never raises an event.
            set
            {
                if (_count != value)
                {
                    _count = value;
                    RaisePropertyChanged(_countPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// PropertyChangedEventArgs related to Context <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _contextPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Context");

        /// <summary>
        /// Private member corresponding to Context <see cref="Context"/>.
        /// </summary>
        private string _context;

        /// <summary>
        /// Gets or sets a the Context.
        /// </summary>
        [DataMember]
        public string Context
        {
            get { return _context; }

            set
            {
                if (_context != value)
                {
                    _context = value;
                    RaisePropertyChanged(_contextPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdminAutolinksEntity"/> class.
        /// </summary>
        /// <param name="count">Integer return by SPS WebService</param>
        public AdminAutolinksEntity(
            AdminDataType dataType, 
            AdminLanguage language,
            int count
            ) :
            base(
            dataType,
            language
            )
        {
            // Count is set through the property, so the change event fires during construction,
            // after the base constructor has run. That happens whenever the count is not zero.
            Count = count;
        }
    }
}
