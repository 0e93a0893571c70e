using com.dranelio.business.admin;
using com.dranelio.url.v6;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// A localized entity tagged with whether the context is applied as a criterion or as a
    /// restriction.
    /// </summary>
    public class SearchLocalizedCriteria : AdminEntityLocalized
    {
        /// <summary>
        /// Indique si l'on souhaite appliquer le contexte comme un critère ou bien comme une restriction
        /// </summary>
        public bool IsCriteria { get; set; }

        public SearchLocalizedCriteria(IAdminLocalized localized, bool isCriteria)
            : base(localized.DataType, localized.Language)
        {
            this.NetsportId = localized.NetsportId;
            this.LocalizedName = localized.LocalizedName;
            IsCriteria = isCriteria;
        }

        /// <summary>
        /// Returns a plain copy with the same type and language but without the IsCriteria flag.
        /// </summary>
        public AdminEntityLocalized GetEntityLocalized()
        {
            return new AdminEntityLocalized(DataType, Language) { NetsportId = this.NetsportId, LocalizedName = this.LocalizedName };
        }
    }
}
