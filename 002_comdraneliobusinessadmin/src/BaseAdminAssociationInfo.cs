/*
 * Data-contract association record linking a localized entity with a data provider, with snapshot
 * editing through IEditableObject. BeginEdit stores a clone in EditCopy. CancelEdit copies the
 * snapshot's entity and provider back, while EndEdit only drops the snapshot. Equality and hashing
 * compare provider, entity data type and NetsportId, not entity instances.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class BaseAdminAssociationInfo : BaseAdminPropertyChanged, IBaseAdminAssociationInfo, IEditableObject
    {
        #region Fields

        protected IAdminLocalized _entity;
        protected AdminDataProvider _provider;
        /// <summary>
        /// Holds the snapshot taken by BeginEdit and is null outside an edit. It is not a data
        /// member, so it is not serialized.
        /// </summary>
        private IBaseAdminAssociationInfo _editCopy;

        private static readonly PropertyChangedEventArgs _entityPropertyChangedEventArgs = new PropertyChangedEventArgs("Entity");
        private static readonly PropertyChangedEventArgs _providerPropertyChangedEventArgs = new PropertyChangedEventArgs("Provider");
        private static readonly PropertyChangedEventArgs _editCopyPropertyChangedEventArgs = new PropertyChangedEventArgs("EditCopy");

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Entity null, which the Entity setter itself would reject. Clone relies on this to
        /// copy an entity-less instance.
        /// </summary>
        public BaseAdminAssociationInfo()
        {
        }

        public BaseAdminAssociationInfo(IAdminLocalized entity, AdminDataProvider provider)
        {
            Entity = entity;
            Provider = provider;
        }

        #endregion

        #region Public Properties

        public IBaseAdminAssociationInfo EditCopy
        {
            get{return _editCopy;}
            protected set
            {
                if (value != _editCopy)
                {
                    _editCopy = value;
                    RaisePropertyChanged(_editCopyPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public IAdminLocalized Entity
        {
            get { return _entity; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Entity");
                }
                else if (_entity != value)
                {
                    _entity = value;
                    RaisePropertyChanged(_entityPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminDataProvider Provider
        {
            get { return _provider; }
            set
            {
                if (_provider != value)
                {
                    _provider = value;
                    RaisePropertyChanged(_providerPropertyChangedEventArgs);
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        public override bool Equals(object obj)
        {
            IBaseAdminAssociationInfo objAssociation = obj as IBaseAdminAssociationInfo;
            // Falls back to base.Equals when either side has no entity or the providers differ.
            // For example, two infos with the same provider whose entities are distinct objects of
            // one data type with NetsportId 5 compare equal.
            if (objAssociation != null && Entity != null && objAssociation.Entity != null && Provider == objAssociation.Provider)
            {
                return Entity.DataType == objAssociation.Entity.DataType && Entity.NetsportId == objAssociation.Entity.NetsportId;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            if (Entity != null)
            {
                // Hashes the same three values that Equals compares, so equal infos with entities
                // get equal hash codes.
                return Provider.GetHashCode()
                    ^ Entity.DataType.GetHashCode()
                    ^ Entity.NetsportId.GetHashCode();
            }
            else
            {
                return base.GetHashCode();
            }
        }

        #region ICloneable, IEditableObject

        public virtual void BeginEdit()
        {
            EditCopy = Clone();
        }

        public virtual void CancelEdit()
        {
            if (EditCopy != null)
            {
                // Restores the snapshot values, so PropertyChanged fires for each value that
                // differs from the snapshot.
                if (EditCopy.Entity != null)
                {
                    Entity = EditCopy.Entity;
                }
                else if (_entity != null)
                {
                    _entity = null;
                    RaisePropertyChanged(_entityPropertyChangedEventArgs);
                }
                Provider = EditCopy.Provider;
            }
            // Runs even with no snapshot, so calling CancelEdit without BeginEdit changes nothing.
            EditCopy = null;
        }

        public virtual void EndEdit()
        {
            EditCopy = null;
        }

        public virtual IBaseAdminAssociationInfo Clone()
        {
            if (_entity == null)
            {
                // Uses the parameterless constructor with an initializer so a null entity bypasses
                // the throwing setter.
                return new BaseAdminAssociationInfo { Provider = _provider };
            }
            // The entity is cloned, not shared. If that clone is not IAdminLocalized, the cast
            // yields null and the Entity setter throws ArgumentNullException.
            return new BaseAdminAssociationInfo(_entity.Clone() as IAdminLocalized, _provider);
        }

        #endregion

        public override string ToString()
        {
            return "Entity: " + (_entity != null ? _entity.ToString() : "null") + " Provider: " + _provider;
        }

        #endregion
    }
}
