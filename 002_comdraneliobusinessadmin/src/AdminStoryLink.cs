/*
 * Represents one hyperlink inside a story. Besides the inherited target data, it carries a label,
 * a pass-through flag and a highlight style, and each raises PropertyChanged only when its value
 * actually changes. FromXml and ToXml convert a link to and from a hyperlink element whose
 * children are type, id, label, url, highlight and passthrough. Parsing holds the id back until
 * every child has been read, then uses the parsed link type to turn it into an entity reference.
 * The IEditableObject methods share one snapshot in _editcopy: BeginEdit takes it, CancelEdit
 * restores it and drops it, and EndEdit only drops it.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.ComponentModel;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminStoryLink : BaseAdminLink, IEditableObject
    {
        private static readonly PropertyChangedEventArgs _labelPropertyChangedEventArgs = new PropertyChangedEventArgs("Label");
        private static readonly PropertyChangedEventArgs _isPassThroughPropertyChangedEventArgs = new PropertyChangedEventArgs("IsPassThrough");
        private static readonly PropertyChangedEventArgs _highlightPropertyChangedEventArgs = new PropertyChangedEventArgs("Highlight");

        private string _label;
        private bool _isPassThrough;
        private com.dranelio.enums.HighlightType _highlight;


        /// <summary>
        /// a copy of the current link, used when editing 
        /// </summary>
        private AdminStoryLink _editcopy = null;


        public AdminStoryLink()
            : base()
        {
            Initialize();
        }

        public AdminStoryLink(IAdminReference entity) : base(entity)
        {
            Initialize();
        }

        /// <summary>
        /// Base copies the shared link data, but Initialize then resets label, pass-through and
        /// highlight to their defaults, so those values are not carried over even when the source
        /// is an AdminStoryLink.
        /// </summary>
        public AdminStoryLink(BaseAdminLink storyLink)
            : base(storyLink)
        {
            Initialize();
        }

        /// <summary>
        /// Each constructor runs this after its base constructor, so Label starts as an empty
        /// string rather than null and Highlight starts as None.
        /// </summary>
        private void Initialize()
        {
            this._label = string.Empty;
            this._isPassThrough = false;
            this._highlight = com.dranelio.enums.HighlightType.None;
        }

        #region properties
        [DataMember()]
        public string Label
        {
            get { return this._label; }
            set
            {
                if (this._label != value)
                {
                    this._label = value;
                    this.RaisePropertyChanged(AdminStoryLink._labelPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public bool IsPassThrough
        {
            get { return this._isPassThrough; }
            set
            {
                if (this._isPassThrough != value)
                {
                    this._isPassThrough = value;
                    this.RaisePropertyChanged(AdminStoryLink._isPassThroughPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public com.dranelio.enums.HighlightType Highlight
        {
            get { return this._highlight; }
            set
            {
                if (this._highlight != value)
                {
                    this._highlight = value;
                    this.RaisePropertyChanged(AdminStoryLink._highlightPropertyChangedEventArgs);
                }
            }
        }

        #endregion

        /// <summary>
        /// The root element's name is not checked; any single-root fragment is read as a hyperlink.
        /// </summary>
        public static AdminStoryLink FromXml(string storyLinkXml)
        {
            XmlReader xmlr = XmlReader.Create(new StringReader(storyLinkXml));
            // Position on the hyperlink element so the loop starts at its children.
            xmlr.MoveToContent();
            return AdminStoryLink.FromXml(xmlr);
        }

        public static AdminStoryLink FromXml(XmlReader xmlr)
        {
            AdminStoryLink storyLink = new AdminStoryLink();
            int? id = null;
            // Reading stops at the first end-element node the loop meets, which closes the
            // hyperlink element. Child text is consumed with ReadString, and the next Read moves
            // past each child's closing tag.
            while (xmlr.Read())
            {
                if (xmlr.NodeType != XmlNodeType.EndElement)
                {
                    if (xmlr.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlr.Name)
                        {
                            case "type":
                                // Both parses ignore case and also accept numeric strings. Text
                                // that fits neither enum gives a default BaseLinkType rather than
                                // an error.
                                string linkTypeString = xmlr.ReadString();
                                try
                                {
                                    storyLink.LinkType = new BaseLinkType((AdminLinkType)Enum.Parse(typeof(AdminLinkType), linkTypeString, true));
                                }
                                catch
                                {
                                    try
                                    {
                                        storyLink.LinkType = new BaseLinkType((EmbedType)Enum.Parse(typeof(EmbedType), linkTypeString, true));
                                    }
                                    catch
                                    {
                                        // not valid entity type, may be external
                                        storyLink.LinkType = new BaseLinkType();
                                    }
                                }
                                // This comparison is case-sensitive, unlike the parses, and it
                                // applies whatever type the parse produced. A highlight element
                                // that comes later in the XML overwrites the Live value it sets.
                                if (linkTypeString == "live")
                                {
                                    // we keep compatibility with versions where "local:live" was a valid linktype
                                    storyLink.Highlight = HighlightType.Live;
                                }
                                break;
                            case "id":
                                string idString = xmlr.ReadString();
                                // An empty id, the literal text "null", or a non-integer such as
                                // "12a" leaves id null. A valid id is only kept here because the
                                // type element may come after it.
                                if (!string.IsNullOrEmpty(idString) && idString != "null")
                                {
                                    int val;
                                    if (int.TryParse(idString, out val))
                                        id = val;
                                }
                                break;
                            case "url":
                                storyLink.DatabaseUrl = xmlr.ReadString();
                                // The page is derived from the stored database url. When an entity
                                // id resolves below, that page may be replaced.
                                storyLink.Page = BaseAdminLink.GetPage(storyLink.DatabaseUrl);
                                break;
                            case "label":
                                storyLink.Label = xmlr.ReadString();
                                break;
                            case "highlight":
                                // There is no fallback here: a highlight value that names no
                                // HighlightType member throws out of FromXml.
                                storyLink.Highlight = (HighlightType)Enum.Parse(typeof(HighlightType), xmlr.ReadString(), true);
                                break;
                            case "passthrough":
                                // The element's presence alone sets the flag, and its content is
                                // ignored; ToXml writes it empty and only when the flag is true.
                                storyLink.IsPassThrough = true;
                                break;
                            default:
                                xmlr.Skip();
                                break;
                        }
                    }
                }
                else
                    break;
            }
            if (id.HasValue)
            {
                try
                {
                    // The link type is mapped to a data type by its enum name, case-sensitively.
                    // For example, id 42 with a type whose name also exists in AdminDataType
                    // yields a reference with NetsportId 42. Any exception in this block, such as
                    // a name with no AdminDataType counterpart, leaves the link with its url-based
                    // fields.
                    AdminDataType type = (AdminDataType)Enum.Parse(typeof(AdminDataType), storyLink.LinkType.AdminLinkType.ToString());
                    storyLink.LinkedEntity = new AdminEntityReference(type) { NetsportId = id.Value };
                    string page = BaseAdminLink.GetEntityLinkPages(type);
                    if (page != String.Empty)
                    {
                        storyLink.Page = page;
                    }
                    // Clearing both urls makes the entity reference the link's only target once it
                    // resolves.
                    storyLink.DatabaseUrl = null;
                    storyLink.FriendlyUrl = null;
                }
                catch
                {
                    // if we are here it should be because we have an invalid entitytype
                    id = null;
                }
            }
            return storyLink;
        }

        /// <summary>
        /// The declaration is omitted so the result can be embedded as a fragment. Flush is needed
        /// before reading the builder, because the writer buffers output.
        /// </summary>
        public static string ToXml(AdminStoryLink storyLink)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.OmitXmlDeclaration = true;
            XmlWriter xmlw = XmlWriter.Create(sb, xws);
            ToXml(storyLink, xmlw);
            xmlw.Flush();
            return sb.ToString();
        }

        public static void ToXml(AdminStoryLink storyLink, XmlWriter xmlw)
        {
            xmlw.WriteStartElement("hyperlink");
            if (storyLink.LinkType != null)
                xmlw.WriteElementString("type", storyLink.LinkType.ToString());
            // A link without an entity writes an empty id, which FromXml treats as no id, so a
            // round trip keeps the url instead.
            xmlw.WriteElementString("id", (storyLink.LinkedEntity == null) ? string.Empty : storyLink.LinkedEntity.NetsportId.ToString());
            xmlw.WriteElementString("label", (storyLink.Label));
            xmlw.WriteElementString("url", storyLink.GetDatabaseUrl());
            // The highlight is written as its enum name, which FromXml parses back ignoring case.
            xmlw.WriteElementString("highlight", storyLink.Highlight.ToString());
            if (storyLink.IsPassThrough)
                xmlw.WriteElementString("passthrough", null);
            xmlw.WriteEndElement();
        }


        public override void BeginEdit()
        {
            // A second BeginEdit before EndEdit or CancelEdit keeps the first snapshot, so a
            // cancel always returns to the state from the outermost edit.
            if (this._editcopy != null)
                return;
            this._editcopy = new AdminStoryLink();
            // Private fields are written directly, so building the snapshot raises no change
            // events.
            this._editcopy._highlight = this._highlight;
            this._editcopy._isPassThrough = this._isPassThrough;
            this._editcopy._label = this._label;

            this._editcopy.DatabaseUrl = this.DatabaseUrl;
            this._editcopy.FriendlyUrl = this.FriendlyUrl;
            if (this.LinkedEntity != null)
            {

                // The entity is cloned so that later changes to the live reference do not alter
                // the snapshot. If Clone returns something that is not an IAdminReference, the
                // snapshot holds null.
                this._editcopy.LinkedEntity = this.LinkedEntity.Clone() as com.dranelio.business.admin.IAdminReference;
            }
            this._editcopy.LinkType = this.LinkType;
            this._editcopy.Page = this.Page;

        }

        /// <summary>
        /// Restores the snapshot through the setters and discards it; without a prior BeginEdit it
        /// does nothing.
        /// </summary>
        public override void CancelEdit()
        {
            if (this._editcopy != null)
            {
                this.Highlight = this._editcopy._highlight;
                this.IsPassThrough = this._editcopy._isPassThrough;
                this.Label = this._editcopy._label;

                this.DatabaseUrl = this._editcopy.DatabaseUrl;
                this.FriendlyUrl = this._editcopy.FriendlyUrl;
                // The restored entity is the clone made in BeginEdit, so it is a different object
                // from the reference held before the edit.
                this.LinkedEntity = this._editcopy.LinkedEntity;
                this.LinkType = this._editcopy.LinkType;
                this.Page = this._editcopy.Page;
                this._editcopy = null;
            }
        }

        /// <summary>
        /// Keeps the current values and drops the snapshot, so the next BeginEdit takes a fresh
        /// one.
        /// </summary>
        public override void EndEdit()
        {
            this._editcopy = null;
        }

    }
}
