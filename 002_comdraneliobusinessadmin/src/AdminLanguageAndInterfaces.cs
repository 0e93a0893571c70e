/*
 * Declares the language enumeration that tags localized content, together with the interface
 * contracts that admin entity classes implement; nothing here holds state or runs code. The
 * contracts stack in layers: an integer identifier, then a reference that adds a data type and
 * cloning, then a localized name with its language, then modification info for search.
 * IAdminEntity joins the association, search and list layers and adds provider, lock and keyword
 * data. Smaller interfaces add thumbnails, comment switches, importance, ordering, live comments
 * and per-language match names.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using com.dranelio.business.admin.epg;

#endregion

namespace com.dranelio.business.admin
{
    public enum AdminLanguage
    : int
    {
        /// <summary>
        /// NotSet is -1 rather than 0, so a field that is never assigned holds English (0), not
        /// NotSet; code that must detect an unset language has to assign NotSet explicitly.
        /// </summary>
        NotSet = -1,

        English = 0,

        German = 1,

        British = 2,

        French = 3,

        Italian = 4,

        Dutch = 5,

        Spanish = 6,

        Swedish = 7,

        Portuguese = 8,

        Turkish = 9,

        Greek = 10,

        Danish = 11,

        Finnish = 12,

        Norwegian = 13,

        Polish = 14,

        Russian = 15,

        Romanian = 16,

        Hungarian = 17,

        Czech = 18,

        Bulgarian = 19,

        Hebrew = 20,

        Cantonese = 21,

        Mandarin = 22,

        Serbian = 23,

        Arabic = 24,

        /// <summary>
        /// Every language at once (language-neutral content, or an operation on all languages); not a language of its own.
        /// </summary>
        All = 27,

        /// <summary>
        /// Numbering resumes at 28 after All; 25 and 26 have no member, so casting either integer
        /// yields an unnamed value whose ToString is just the number.
        /// </summary>
        Japanese = 28,

        PortugueseBR = 29,

        Australia = 30,

        NewZealand = 31,

        Ukrainian = 32,

        Vietnamese = 33,

        ar_TN = 34,

        en_PT = 35,

        International = 36,

        fr_UN = 37,

        Internationally_United_States = 38

    }

    #region Common Interfaces

    /// <summary>
    /// Root of the hierarchy; IAdminAssociable and IAdminReference both derive from it, so a class
    /// implementing IAdminEntity exposes one identifier property that satisfies both paths.
    /// </summary>
    public interface IAdminIdentifier
    {
        #region Properties

        [DataMember]
        int NetsportId { get; set; }
        #endregion
    }

    /// <summary>
    /// Adds ICloneable, so implementers must provide an untyped Clone returning object, plus a
    /// read-only data type that callers cannot reassign through this contract.
    /// </summary>
    public interface IAdminReference : IAdminIdentifier, ICloneable
    {
        #region Properties

        AdminDataType DataType { get; }
        #endregion
    }

    public interface IAdminLocalized : IAdminReference
    {
        #region Properties

        [DataMember]
        string LocalizedName { get; set; }

        [DataMember]
        AdminLanguage Language { get; set; }
        #endregion
    }

    public interface IAdminSearchable : IAdminLocalized
    {
        #region Properties

        [DataMember]
        AdminUserDate ModificationInfo { get; set; }
        #endregion
    }

    public interface IAdminListable : IAdminReference
    {
        #region Properties

        [DataMember]
        string InternalName { get; set; }
        #endregion
    }

    public interface IAdminThumbnailable : IAdminReference
    {
        #region Properties

        [DataMember]
        string Thumbnail { get; set; }
        #endregion
    }

    /// <summary>
    /// A searchable entity that also carries a thumbnail (pictures, slideshows, animations, live icons).
    /// </summary>
    public interface IAdminThumbnailSearchable : IAdminSearchable, IAdminThumbnailable
    {
    }

    /// <summary>
    /// Associations is a settable list of association infos, while AuthorizedAssociations is
    /// read-only, so the allowed association set comes from the implementer, not from callers.
    /// </summary>
    public interface IAdminAssociable : IAdminIdentifier
    {
        #region Properties

        [DataMember]
        List<IBaseAdminAssociationInfo> Associations { get; set; }

        AuthorizedAssociation[] AuthorizedAssociations { get; }
        #endregion
    }

    public interface IAdminEntity : IAdminAssociable, IAdminSearchable, IAdminListable
    {
        #region Properties

        [DataMember]
        AdminDataProvider DataProvider { get; set; }

        [DataMember]
        AdminLock LockInfo { get; set; }

        [DataMember]
        ObservableCollection<AdminKeyword> Keywords { get; set; }

        bool WasTranslated { get; }
        #endregion
    }

    public interface IAdminCommentsDeactivable : IAdminSearchable
    {
        #region Properties

        [DataMember]
        bool OriginalAreCommentsDeactivated { get; set; }

        [DataMember]
        bool TranslatedAreCommentsDeactivated { get; set; }
        #endregion
    }

    public interface IAdminEmbedded : IAdminLocalized, IAdminThumbnailable
    {
        #region Properties

        [DataMember]
        string Legend { get; set; }
        #endregion
    }

    public interface IAdminImportant : IAdminIdentifier
    {
        #region Properties

        [DataMember]
        com.dranelio.enums.Importance OriginalImportance { get; set; }

        [DataMember]
        com.dranelio.enums.Importance TranslatedImportance { get; set; }

        com.dranelio.enums.Importance AuthorizedImportances { get; }
        #endregion
    }

    public interface IAdminListItem
    {
        #region Properties

        [DataMember]
        ObservableCollection<AdminListItem> Children { get; set; }
        #endregion
    }

    /// <summary>
    /// Implementers supply IComparable.CompareTo, so lists of these items can be sorted with the
    /// default comparer; Order and IsModified are plain settable values here.
    /// </summary>
    public interface IAdminMovableListItem : IComparable
    {
        #region Properties

        [DataMember]
        bool IsModified { get; set; }

        [DataMember]
        int Order { get; set; }
        #endregion
    }

    public interface IAdminLivable
    {
        #region Properties

        LiveCommentsType LiveType { get; }

        AdminLiveReference[] LiveComments { get; set; }
        #endregion
    }

    public interface IAdminLiveCommentElement
    {
        #region Properties

        AdminLiveCommentElementType Type { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Clone here is typed to IAdminLiveCommentElement rather than coming from ICloneable, so
        /// callers get a usable element without a cast.
        /// </summary>
        IAdminLiveCommentElement Clone();
        #endregion
    }

    public interface IAdminPlayerProductGroupEntity
    {
        #region Properties

        [DataMember]
        string TranslatedNetsportLabel { get; set; }

        [DataMember]
        string OriginalNetsportLabel { get; set; }

        [DataMember]
        string GrpName { get; set; }

        [DataMember]
        string GrpClassification { get; set; }
        #endregion
    }

    /// <summary>
    /// Repeats Language, LockInfo and ModificationInfo instead of inheriting them from
    /// IAdminLocalized or IAdminEntity; a class implementing both sets gets one implicit property
    /// satisfying each matching declaration.
    /// </summary>
    public interface IAdminWizardStory : IAdminReference
    {
        #region Properties

        [DataMember]
        string SEOTitle { get; set; }

        [DataMember]
        string ShortTeaser { get; set; }

        bool IsPublished { get; }

        [DataMember]
        AdminLanguage Language { get; set; }

        [DataMember]
        AdminPictureThumbnail Picture { get; set; }

        [DataMember]
        AdminEntityPriority[] Priorities { get; set; }

        [DataMember]
        IAdminReference AssociatedEntity { get; set; }

        [DataMember]
        AdminLock LockInfo { get; set; }

        [DataMember]
        AdminUserDate ModificationInfo { get; set; }
        #endregion
    }

    /// <summary>
    /// Extends IEditableObject, so implementers receive BeginEdit, CancelEdit and EndEdit; EditCopy
    /// is read-only and Clone is typed to this interface rather than returning object.
    /// </summary>
    public interface IBaseAdminAssociationInfo : IEditableObject
    {
        #region Properties

        IBaseAdminAssociationInfo EditCopy { get; }

        [DataMember]
        IAdminLocalized Entity { get; set; }

        [DataMember]
        AdminDataProvider Provider { get; set; }
        #endregion

        #region Methods

        IBaseAdminAssociationInfo Clone();
        #endregion
    }

    public interface IMatchTranslated
    {
        #region Properties

        /// <summary>
        /// Holds at most one name per AdminLanguage, since dictionary keys are unique; adding a
        /// second entry for the same language with Add throws, while the indexer replaces it.
        /// </summary>
        [DataMember]
        Dictionary<AdminLanguage, string> LocalizedNames { get; set; }
        #endregion
    }
    #endregion
}
