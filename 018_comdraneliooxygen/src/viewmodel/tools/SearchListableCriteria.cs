using com.dranelio.business.admin;
using com.dranelio.url.v6;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// A listable entity tagged with whether the context is applied as a criterion or as a
    /// restriction.
    /// </summary>
    public class SearchListableCriteria : AdminEntityListable
    {
        /// <summary>
        /// Indique si l'on souhaite appliquer le contexte comme un critère ou bien comme une restriction
        /// </summary>
        public bool IsCriteria { get; set; }

        public SearchListableCriteria(IAdminListable listable, bool isCriteria)
            : base(listable.DataType)
        {
            this.NetsportId = listable.NetsportId;
            this.InternalName = listable.InternalName;
            IsCriteria = isCriteria;
        }

        /// <summary>
        /// Returns a plain copy without the IsCriteria flag, for calls that expect the base type.
        /// </summary>
        public AdminEntityListable GetEntityListable()
        {
            return new AdminEntityListable(DataType) { NetsportId = this.NetsportId, InternalName = this.InternalName };
        }
    }
}
