/*
 * Base data contract giving every additional-info type a serialized integer Id that raises a
 * change notification only when the value differs.
 */
namespace com.dranelio.business.admin
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract]
    public class BaseAdminAdditionalInfo : BaseAdminPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Protected, so subclasses can write it directly, which skips the equality check and
        /// raises no notification.
        /// </summary>
        protected int _id;

        #endregion

        #region Constructors

        public BaseAdminAdditionalInfo()
        { }

        #endregion

        #region Properties

        [DataMember]
        public int Id
        {
            get { return this._id; }
            set
            {
                if (this._id != value)
                {
                    _id = value;
                    this.RaisePropertyChanged(_idPropertyChangedEventArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs _idPropertyChangedEventArgs = new PropertyChangedEventArgs("Id");

        #endregion
    }
}
