/*
 * Holds the text of a menu item's label, either as plain Text or as a localized Entity chosen by
 * IsEntity, with change notification through the base class. Text, IsEntity and Entity raise
 * PropertyChanged on every assignment, even of the same value, while IsValidated raises only on a
 * real change. The copy constructor goes through these setters, so it raises events on the new
 * object.
 */
#region

using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;

#endregion

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMenuItemLabel : BaseAdminPropertyChanged
    {
        #region Properties

        private string _text;
        [DataMember]
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;

                RaisePropertyChanged(_textPropertyChangedEventArgs);
            }
        }

        private bool _isEntity;
        [DataMember]
        public bool IsEntity
        {
            get { return _isEntity; }
            set
            {
                _isEntity = value;

                RaisePropertyChanged(_isEntityPropertyChangedEventArgs);
            }
        }

        private IAdminLocalized _entity;
        [DataMember]
        public IAdminLocalized Entity
        {
            get { return _entity; }
            set
            {
                _entity = value;

                RaisePropertyChanged(_entityPropertyChangedEventArgs);
            }
        }

        private bool _isValidated;
        [DataMember]
        public bool IsValidated
        {
            get { return _isValidated; }
            set
            {
                if (_isValidated != value)
                {
                    _isValidated = value;

                    RaisePropertyChanged(_isValidatedPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        #region Contructors

        public AdminMenuItemLabel()
        {
            _entity = null;
        }

        /// <summary>
        /// Copies each value through its setter. The entity is assigned from Clone() on the
        /// source's entity, cast to IAdminLocalized, and a null source entity leaves Entity null
        /// from the parameterless constructor.
        /// </summary>
        public AdminMenuItemLabel(AdminMenuItemLabel source)
            : this()
        {
            IsEntity = source.IsEntity;
            Text = source.Text;

            if (source.Entity != null)
            {
                Entity = (IAdminLocalized)source.Entity.Clone();
            }
            IsValidated = source.IsValidated;
        }
        #endregion

        /// <summary>
        /// IsEntity picks the source: true returns the entity's ToString(), false returns Text,
        /// which may be null.
        /// </summary>
        public override string ToString()
        {
            if (_isEntity)
            {
                return _entity.ToString();
            }
            return _text;
        }
        #region PropChange

        private static readonly PropertyChangedEventArgs _textPropertyChangedEventArgs = new PropertyChangedEventArgs("Text");

        private static readonly PropertyChangedEventArgs _isEntityPropertyChangedEventArgs = new PropertyChangedEventArgs("IsEntity");

        private static readonly PropertyChangedEventArgs _entityPropertyChangedEventArgs = new PropertyChangedEventArgs("Entity");

        private static readonly PropertyChangedEventArgs _isValidatedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsValidated");

        #endregion
    }
}
