/*
 * Represents one context reference as a node in a domain tree, with child handling left to the
 * base class. Its name, visibility, lookup and sort order all depend on ContextElement. An Id of
 * -1 marks an OxygenAdminContextElementPlus, which shows its bare name and is hidden when
 * ShowEntitiesPlusIsChecked is off. Any other element is shown as "Type - Name". In sorting,
 * context nodes follow entity nodes and are ordered among themselves by their elements, then by
 * name.
 */
using System;
using System.Windows;
using System.Collections.Generic;


using com.dranelio.oxygen.admin;
using com.dranelio.asynchronous;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.url.v6;
using com.dranelio.business.admin;
using Visibility = System.Windows.Visibility;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainTreeNodeContextElement : BaseDomainTreeNodeWithChildren
    {
        public IContextReference ContextElement
        {
            get;
            private set;
        }

        public override string Name
        {
            get
            {
                if (ContextElement != null)
                {
                    // The code depends on Id -1 meaning the plus type and any other id meaning
                    // OxygenAdminContextElement; a reference of another type makes the cast throw
                    // InvalidCastException.
                    if (ContextElement.Id == -1)
                        return ((OxygenAdminContextElementPlus)ContextElement).Name;
                    OxygenAdminContextElement obj = (OxygenAdminContextElement)ContextElement;
                    return obj.Type + " - " + obj.Name;
                }
                return string.Empty;
            }
        }


        public DomainTreeNodeContextElement(OxygenAdminDomain Domain, IList<IContextReference> context, DomainTreeFilterSettings filterSettings)
            : base(Domain, context, filterSettings, true)
        {
        }

        public DomainTreeNodeContextElement(OxygenAdminDomain Domain, IList<IContextReference> context, IContextReference CtxtElem, DomainTreeFilterSettings filterSettings)
            : this(Domain, context, filterSettings)
        {
            // Runs after the three-argument constructor, so the base class is already built when
            // the element is assigned.
            this.ContextElement = CtxtElem;
        }

        internal override DomainTreeNodeContextElement getContextNode(IContextReference toLookFor)
        {
            // Matches by the element's Equals; when it does not match, or the node has no element,
            // the base implementation is asked instead.
            if ((ContextElement != null) && ContextElement.Equals(toLookFor))
            {
                return this;
            }
            else
            {
                return base.getContextNode(toLookFor);
            }
        }

        public override Visibility Visibility
        {
            get
            {
                // A node built with the three-argument constructor has no ContextElement and
                // falls through to the base visibility.
                if ((this.ContextElement != null) && this.ContextElement.Id.Equals(-1) && (!this.FilterSettings.ShowEntitiesPlusIsChecked))
                {
                    return Visibility.Collapsed;
                }
                return base.Visibility;
            }
        }

        public override int CompareTo(BaseDomainTreeNode other)
        {
            // The base result survives only when the other node is neither an entity node nor a
            // context node where both sides have an element.
            int result = base.CompareTo(other);
            if (other is BaseDomainTreeNodeEntity)
            {
                // Always 1 here, so this node sorts after any entity node, whatever the base
                // comparison said.
                result = 1;
            }
            else
            {
                if ((other is DomainTreeNodeContextElement) && (ContextElement != null) && ((DomainTreeNodeContextElement)other).ContextElement != null)
                {
                    result = ContextElement.CompareTo(((DomainTreeNodeContextElement)other).ContextElement);
                    if (result == 0)
                    {
                        // Breaks ties between elements that compare equal by using the displayed
                        // names, for example "Type - A" before "Type - B".
                        result = string.Compare(this.Name, other.Name, StringComparison.InvariantCulture);
                    }
                }
            }
            return result;
        }
    }
}
