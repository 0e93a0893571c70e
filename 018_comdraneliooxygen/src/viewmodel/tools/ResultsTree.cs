/*
 * A DomainTree built from a given list of contextual entities with no domain, passing null to the
 * base, and always named "Root".
 */
using com.dranelio.oxygen.admin;
using System.Collections.Generic;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class ResultsTree : DomainTree
    {
        public ResultsTree(System.Collections.Generic.List<BaseOxygenContextualEntity> data, DomainTreeFilterSettings filterSettings)
            : base(null, data, filterSettings)
        {
        }

        public override string Name
        {
            get
            {
                return "Root";
            }
        }
    }
}
