using System;
using System.ServiceModel.Configuration;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Lets HttpCachePolicyBehavior be named in WCF configuration as a behavior extension. Each
    /// CreateBehavior call returns a new instance.
    /// </summary>
    public class HttpCachePolicyElement : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get
            {
                return typeof(HttpCachePolicyBehavior);
            }
        }

        /// <summary>
        /// Creates a new <see cref="HttpCachePolicyBehavior"/>.
        /// </summary>
        /// <returns>A new <see cref="HttpCachePolicyBehavior"/>.
        /// </returns>
        protected override object CreateBehavior()
        {
            return new HttpCachePolicyBehavior();
        }
    }
}
