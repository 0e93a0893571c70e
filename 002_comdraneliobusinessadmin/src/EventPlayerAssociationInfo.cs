/*
 * Association record that adds a player Number to the base association and keeps it through cancel
 * and clone. CancelEdit restores Number from the base's EditCopy before letting the base restore
 * the rest. Clone builds a new instance from the entity, provider and number.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class EventPlayerAssociationInfo : BaseAdminAssociationInfo
    {
        public EventPlayerAssociationInfo() : base() { }
        public EventPlayerAssociationInfo(IAdminLocalized entity, AdminDataProvider provider)
            : base(entity, provider)
        {
        }

        private static PropertyChangedEventArgs _numberPropertyChangedEventArgs = new PropertyChangedEventArgs("Number");
        private string _number;
        [DataMember()]
        public String Number
        {
            get { return _number; }
            set
            {
                if (_number != value)
                {
                    _number = value;
                    RaisePropertyChanged(_numberPropertyChangedEventArgs);
                }
            }
        }

        public override void CancelEdit()
        {
            // The as cast yields null when there is no snapshot or the snapshot is another type,
            // and then Number is left as it is.
            var aapi = EditCopy as EventPlayerAssociationInfo;
            if (aapi != null)
            {
                _number = aapi._number;
            }
            base.CancelEdit();
        }

        public override IBaseAdminAssociationInfo Clone()
        {
            // Copies only these three fields, by direct assignment, so the clone raises no
            // PropertyChanged. Any other base state comes from the parameterless constructor.
            return new EventPlayerAssociationInfo { _entity = this._entity, _provider = this._provider, _number = this._number };
        }
    }
}
