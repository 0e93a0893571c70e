/*
 * Sealed, immutable description of an allowed association. It holds a target data type, an
 * association info type, mandatory, unique and GUI-specific flags, and a modification mode. Every
 * constructor overload chains down to the six-argument one. That constructor is the only place the
 * properties are set, because their setters are private.
 */
using System;

namespace com.dranelio.business.admin
{
    public sealed class AuthorizedAssociation
    {
        #region Constructors

        /// <summary>
        /// Shorter overloads fill in defaults. The flags not given default to false, the modification mode to
        /// FullControl and the association info type to BaseAdminAssociationInfo.
        /// </summary>
        public AuthorizedAssociation(AdminDataType dataType) :
            this(dataType, false) { }

        /// <summary>
        /// For example, new AuthorizedAssociation(type, true) yields mandatory, not unique, not
        /// GUI-specific, FullControl and BaseAdminAssociationInfo.
        /// </summary>
        public AuthorizedAssociation(AdminDataType dataType, bool isMandatory) :
            this(dataType, isMandatory, false) { }

        public AuthorizedAssociation(AdminDataType dataType, bool isMandatory, bool isUnique) :
            this(dataType, isMandatory, isUnique, false) { }

        public AuthorizedAssociation(AdminDataType dataType, bool isMandatory, bool isUnique, bool isGuiSpecific) :
            this(dataType, isMandatory, isUnique, isGuiSpecific, AssocationModificationMode.FullControl) { }

        public AuthorizedAssociation(AdminDataType dataType, bool isMandatory, bool isUnique, bool isGuiSpecific,
            AssocationModificationMode modificationMode) :
            this(dataType, typeof(BaseAdminAssociationInfo), isMandatory, isUnique, isGuiSpecific, modificationMode) { }

        public AuthorizedAssociation(AdminDataType dataType, Type associationInfoType) :
            this(dataType, associationInfoType, false) { }

        /// <summary>
        /// Unlike the flag-only chain, this overload jumps straight to the five-argument form and
        /// sets both isUnique and isGuiSpecific to false. No overload takes an info type with only
        /// isMandatory and isUnique.
        /// </summary>
        public AuthorizedAssociation(AdminDataType dataType, Type associationInfoType, bool isMandatory) :
            this(dataType, associationInfoType, isMandatory, false, false) { }

        public AuthorizedAssociation(AdminDataType dataType, Type associationInfoType, bool isMandatory, bool isUnique, bool isGuiSpecific) :
            this(dataType, associationInfoType, isMandatory, isUnique, isGuiSpecific, AssocationModificationMode.FullControl) { }

        /// <summary>
        /// No argument is checked here, so associationInfoType may be null or any type, and
        /// dataType is stored as given.
        /// </summary>
        public AuthorizedAssociation(AdminDataType dataType, Type associationInfoType, bool isMandatory, bool isUnique, bool isGuiSpecific,
            AssocationModificationMode modificationMode)
        {
            DataType = dataType;
            AssociationInfoType = associationInfoType;
            IsMandatory = isMandatory;
            IsUnique = isUnique;
            IsGuiSpecific = isGuiSpecific;
            ModificationMode = modificationMode;
        }

        #endregion

        #region Public Properties

        public AdminDataType DataType
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds a Type, not an instance. The code here never instantiates or checks it.
        /// </summary>
        public Type AssociationInfoType
        {
            get;
            private set;
        }

        public bool IsMandatory
        {
            get;
            private set;
        }

        public bool IsUnique
        {
            get;
            private set;
        }

        public bool IsGuiSpecific
        {
            get;
            private set;
        }

        public AssocationModificationMode ModificationMode
        {
            get;
            private set;
        }

        #endregion
    }
}
