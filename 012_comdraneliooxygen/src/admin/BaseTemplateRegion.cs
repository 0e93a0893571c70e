using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// Infos graphiques descriptive d'une région d'un gabarit oxygen.
    /// 
    /// Une région possède ses propre infos (taille, margin, etc.) et peut contenir des sous régions.
    /// Si une région dispose de sous régions, les offsets Height et Width retournent une somme de chacun 
    /// correspondant à leur disposition dans la région parente.
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(TemplateRegion))]
    [XmlInclude(typeof(TemplateMetaRegion))]
    public abstract class BaseTemplateRegion
    {
        /// <summary>
        /// Default height in px; a height equal to it is left out of the XML.
        /// </summary>
        private const int DEFAULT_INDICATIVEHEIGHT = 100;

        #region Class Methods
        /// <summary>
        /// CSS Style, comme on peut trouver dans un tag HTML
        /// </summary>
        private string cssStyle;

        /// <summary>
        /// CSS Class, comme on peut trouver dans un tag HTML.
        /// 
        /// Une donnée héritée ne peux qu'être masquée par une nouvelle version. Ceci est obtenu en créant une nouvelle donnée
        /// avec le modificateur "new"
        /// </summary>
        private string cssClass;

        /// <summary>
        /// ID HTML, comme l'appelle par exemple Panda.Templating
        /// </summary>
        private string domId;

        /// <summary>
        /// Marge à gauche [px]
        /// </summary>
        private int marginLeft;

        /// <summary>
        /// Marge en haut [px]
        /// </summary>
        private int marginTop;

        /// <summary>
        /// Marge à droite [px]
        /// </summary>
        private int marginRight;

        /// <summary>
        /// Marge en bas [px]
        /// </summary>
        private int marginBottom;

        /// <summary>
        /// Largeur à utiliser pour l'affichage GUI des régions
        /// </summary>
        private int width = -1;

        /// <summary>
        /// Largeur de la région (en px)
        /// </summary>
        protected int? indicativeWidth = null;

        /// <summary>
        /// Hauteur de la région (en px)
        /// </summary>
        protected int indicativeHeight = DEFAULT_INDICATIVEHEIGHT;

        /// <summary>
        /// HTML qui englobera le contenu de la region au niveau du templating
        /// </summary>
        private string htmlTag;

        /// <summary>
        /// Sous régions de la région
        /// </summary>
        private ObservableCollection<BaseTemplateRegion> subRegions;

        #endregion Class Methods

        [DataMember]
        [XmlIgnore]
        public abstract bool IsTerminalRegion { get; set; }

        #region Constructor
        /// <summary>
        /// Constructeur
        /// </summary>
        public BaseTemplateRegion()
        {
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public BaseTemplateRegion(BaseTemplateRegion other)
            : this()
        {
            // Copies scalar values only; SubRegions is not copied, so the copy starts without
            // sub-regions.
            CssStyle = other.CssStyle;
            CssClass = other.CssClass;
            DomId = other.DomId;
            MarginLeft = other.MarginLeft;
            MarginTop = other.MarginTop;
            MarginRight = other.MarginRight;
            MarginBottom = other.MarginBottom;
            Width = other.Width;
            GUIWidth = other.GUIWidth;
            IndicativeHeight = other.IndicativeHeight;
            IndicativeWidth = other.IndicativeWidth;
            HtmlTag = other.HtmlTag;
        }

        /// <summary>
        /// Dispatches on the runtime type; anything that is not a TemplateRegion is cast to
        /// TemplateMetaRegion and throws otherwise.
        /// </summary>
        public static BaseTemplateRegion Clone(BaseTemplateRegion other)
        {
            TemplateRegion otherAsRegion = other as TemplateRegion;
            if (otherAsRegion != null)
            {
                return new TemplateRegion(otherAsRegion);
            }
            return new TemplateMetaRegion((TemplateMetaRegion)other);
        }
        #endregion Constructor

        internal abstract void FillListWithRegionZones(List<Tuple<string, OxygenAdminZone>> accu);

        internal abstract void FillListWithRegionZones(List<OxygenAdminZone> res);

        internal abstract void FillListWithRegionServerZones(List<OxygenServerZone> res);

        public abstract TemplateRegion GetRegion(string name);

        #region Accessors / Mutators
        /// <summary>
        /// CSS Style, comme on peut trouver dans un tag HTML
        /// </summary>
        [DataMember]
        [XmlElement("cssstyle")]
        public string CssStyle
        {
            get { return this.cssStyle; }
            set { this.cssStyle = value; }
        }

        /// <summary>
        /// Recupere si cssStyle au serialization
        /// </summary>
        public bool ShouldSerializeCssStyle()
        {
            // XmlSerializer's ShouldSerialize convention leaves out null or empty values, so
            // reading back gives null.
            return !string.IsNullOrEmpty(this.CssStyle);
        }

        /// <summary>
        /// CSS Class, comme on peut trouver dans un tag HTML
        /// Une donnée héritée ne peux qu'être masquée par une nouvelle version. Ceci est obtenu en créant une nouvelle donnée
        /// avec le modificateur "new"
        /// </summary>
        [DataMember]
        [XmlElement("cssclass")]
        public string CssClass
        {
            get { return this.cssClass; }
            set { this.cssClass = value; }
        }

        /// <summary>
        /// Recupere cssClass au serialization
        /// </summary>
        public bool ShouldSerializeCssClass()
        {
            return !string.IsNullOrEmpty(this.CssClass);
        }

        /// <summary>
        /// ID HTML, comme l'appelle par exemple Panda.Templating
        /// </summary>
        [DataMember]
        [XmlElement("domid")]
        public string DomId
        {
            get { return this.domId; }
            set { this.domId = value; }
        }

        /// <summary>
        /// Recupere domId au serialization
        /// </summary>
        public bool ShouldSerializeDomId()
        {
            return !string.IsNullOrEmpty(this.DomId);
        }

        /// <summary>
        /// Marge à gauche [px]
        /// </summary>
        [DataMember]
        [XmlElement("marginleft")]
        public int MarginLeft
        {
            get { return this.marginLeft; }
            set { this.marginLeft = value; }
        }

        /// <summary>
        /// Recupere si la margelLeft
        /// </summary>
        public bool ShouldSerializeMarginLeft()
        {
            // A zero margin is not written; reading back gives the field's default of 0.
            return MarginLeft != 0;
        }

        /// <summary>
        /// Marge en haut [px]
        /// </summary>
        [DataMember]
        [XmlElement("margintop")]
        public int MarginTop
        {
            get { return this.marginTop; }
            set { this.marginTop = value; }
        }

        /// <summary>
        /// Recupere si la marginTop
        /// </summary>
        public bool ShouldSerializeMarginTop()
        {
            return MarginTop != 0;
        }

        /// <summary>
        /// Marge à droite [px]
        /// </summary>
        [DataMember]
        [XmlElement("marginright")]
        public int MarginRight
        {
            get { return this.marginRight; }
            set { this.marginRight = value; }
        }

        /// <summary>
        /// Recupere si la marginRight
        /// </summary>
        public bool ShouldSerializeMarginRight()
        {
            return MarginRight != 0;
        }

        /// <summary>
        /// Marge en bas [px]
        /// </summary>
        [DataMember]
        [XmlElement("marginbottom")]
        public int MarginBottom
        {
            get { return this.marginBottom; }
            set { this.marginBottom = value; }
        }

        /// <summary>
        /// Recupere si la marginBottom
        /// </summary>
        public bool ShouldSerializeMarginBottom()
        {
            return MarginBottom != 0;
        }

        /// <summary>
        /// Largeur à utiliser pour l'affichage GUI des régions
        /// </summary>
        [DataMember]
        [XmlElement("width")]
        public int Width
        {
            // -1 means no width was declared; it is the initial value and is not serialized.
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>
        /// Recupere le width pour l'affichage dans la gui
        /// </summary>
        public bool ShouldSerializeWidth()
        {
            return Width != -1;
        }

        /// <summary>
        /// Largeur à utiliser pour l'affichage GUI des régions
        /// </summary>
        [XmlIgnore]
        public int GUIWidth { get; set; }

        /// <summary>
        /// Hauteur de la région (en px)
        /// </summary>
        [DataMember]
        [XmlElement("indicativeheight")]
        public int IndicativeHeight
        {
            get { return this.indicativeHeight; }
            set { this.indicativeHeight = value; }
        }

        /// <summary>
        /// Recupere IndicativeHeigh pour le serialisation
        /// </summary>
        /// <returns>True si la valeur est a changer</returns>
        public bool ShouldSerializeIndicativeHeight()
        {
            return IndicativeHeight != DEFAULT_INDICATIVEHEIGHT;
        }

        /// <summary>
        /// Largeur indicative d'une région, équivalente du côté GUI à Width.
        /// La raison d'être du passage par IndicativeX est de pouvoir masquer via la GUI les régions.
        /// 
        /// Ceci permet en plus de faire des IndicativeWidth spécifiques sur les dérivées de cette classe.
        /// </summary>
        [DataMember]
        [XmlElement("indicativewidth")]
        public int IndicativeWidth
        {
            get
            {
                // Falls back to Width while no indicative width has been set, so the two stay in
                // step by default.
                return this.indicativeWidth.HasValue ?
                    this.indicativeWidth.Value : this.width;
            }
            set
            {
                // A value equal to Width restores the fallback; a value stored earlier is
                // cleared.
                if (value != this.Width)
                {
                    this.indicativeWidth = value;
                }
                else
                {
                    this.indicativeWidth = null;
                }
            }
        }

        /// <summary>
        /// Recupere IndicativeWidth pour le serialisation
        /// </summary>
        /// <returns>True si la valeur est a changer</returns>
        public bool ShouldSerializeIndicativeWidth()
        {
            // Written only when it differs from Width, for example Width 300 and IndicativeWidth
            // 200.
            return Width != IndicativeWidth;
        }

        /// <summary>
        /// HTML qui englobera le contenu de la region au niveau du templating
        /// </summary>
        [DataMember]
        [XmlElement("htmltag")]
        public string HtmlTag
        {
            get { return this.htmlTag; }
            set { this.htmlTag = value; }
        }

        /// <summary>
        /// Recupere si le htmtag doit être serialiser
        /// </summary>
        /// <returns>True si le tag doit être serialiser</returns>
        public bool ShouldSerializHtmlTag()
        {
            // The method name does not match the ShouldSerialize{Property} pattern, so
            // XmlSerializer does not pick it up as the HtmlTag check.
            return !string.IsNullOrEmpty(this.htmlTag);
        }

        public virtual string BackgroundColor
        {
            get { return Color.Transparent.Name; }
        }

        public virtual string ForegroundColor
        {
            get { return Color.Black.Name; }
        }

        /// <summary>
        /// Surcharge XmlArray afin de pouvoir définir la façon dont on convertit l'objet en XML. (voir l'attribute du sous item pour comprendre ce qui y est fait)
        /// </summary>
        [DataMember]
        [XmlArray("subregions")]
        [XmlArrayItem("metaregion", typeof(TemplateMetaRegion))]
        [XmlArrayItem("region", typeof(TemplateRegion))]
        public ObservableCollection<BaseTemplateRegion> SubRegions
        {
            get
            {
                // Terminal regions always report null here and ignore assignments, whatever the
                // backing field holds.
                return this.IsTerminalRegion ? null : this.subRegions;
            }
            set
            {
                if (this.IsTerminalRegion)
                {
                    return;
                }

                this.subRegions = value;
            }
        }

        #endregion Accessors / Mutators

        /// <summary>
        /// Calcul de largeur de l'objet pour l'affichage dans le visuel
        /// </summary>

        protected void ComputeGUIWidth(int defaultSpace, int availableSpace)
        {
            // -1 means no width: the region takes the default space it is offered.
            if (this.IndicativeWidth == -1)
            {
                this.GUIWidth = defaultSpace;
            }
            else
            {
                // The declared width plus both margins must fit, for example 200 + 10 + 10 = 220 ≤
                // 250; otherwise this throws.
                if (this.IndicativeWidth + this.MarginLeft + this.MarginRight > availableSpace)
                {
                    throw new ApplicationException(
                        string.Format(
                            "La région est déclarée avec une taille de {0}px (+{1}px de marges) mais seulement {2}px sont disponibles.",
                            this.IndicativeWidth,
                            this.MarginLeft + this.MarginRight,
                            availableSpace));
                }

                // Margins count in the fit check but are not added to GUIWidth.
                this.GUIWidth = this.IndicativeWidth;
            }

            if (this.SubRegions != null)
            {
                foreach (BaseTemplateRegion r in this.SubRegions)
                {
                    // Each child is offered the parent's full GUIWidth, both as default and as
                    // available space; siblings are not summed here.
                    r.ComputeGUIWidth(this.GUIWidth, this.GUIWidth);
                }
            }
        }
        
    }
}
