/*
 * Adds linkable entities to an admin context. A configured tree of context child types is fetched
 * for the data type. A clone of the context is then walked down that tree to the first level where
 * none of the child types are still present in it. For each type at that level, the entity process
 * finds matching listables among the context's entities, and they are added to the context. The
 * caller's own context instance is changed and returned.
 */
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;
using com.dranelio.process.admin.utils.config;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace com.dranelio.process.admin
{
    public class AdminContextProcess
    {
        /// <summary>
        /// Adds the linkables to the context.
        /// </summary>
        public AdminContext<IAdminListable> GetLinkables(AdminDataType type, AdminContext<IAdminListable> context)
        {
            Log.Info("AdminContextProcess.GetLinkables(AdminDataType type {0}, AdminContext<IAdminListable> context {1})", type, context);
            Stopwatch timer = Stopwatch.StartNew();

            try
            {
                // The check sits inside the try block, so the ArgumentNullException is logged and
                // timed like any other failure before it is rethrown.
                if(context == null)
                {
                    throw new ArgumentNullException("context");
                }

                ContextChildrenCollection tree = AdminContextHelper.GetTree(type);
                if (tree != null)
                {
                    // A clone is passed because GetContextLeafs removes types as it descends;
                    // passing the original would strip entries from the context this method
                    // returns.
                    ContextChildrenCollection leaf = GetContextLeafs(tree, context.Clone());
                    if (leaf != null)
                    {
                        // The entities are copied once into a fixed array before the loop, so
                        // linkables added by AddLinkable are not searched by later iterations.
                        IAdminListable[] allEntities = new IAdminListable[context.Count];
                        context.Entities.CopyTo(allEntities, 0);
                        foreach (ContextChildElement child in leaf)
                        {
                            IAdminListable[] linkables = AdminProcessHelper.AdminEntityP.FindAdminEntityListable(allEntities, child.Type);
                            context.AddLinkable(linkables);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminContextProcess.GetLinkables", ex);
                throw;
            }
            finally
            {
                timer.Stop();
                Log.Info("AdminContextProcess.GetLinkables - TimeTaken {0}", timer.Elapsed);
            }
            return context;
        }

        /// <summary>
        /// Gets the context leaf.
        /// </summary>
        /// <param name="current">The current.</param>
        /// <param name="context">The context.</param>
        private ContextChildrenCollection GetContextLeafs(ContextChildrenCollection current, AdminContext<IAdminListable> context)
        {
            // Example: for a tree A→{B→{C,D}} and a context holding A and B, A is matched and
            // removed, then B is matched and removed, and {C,D} is returned because neither type
            // is present. Only the first matching child at each level is followed.
            foreach (ContextChildElement child in current)
            {
                // Contains is checked first, so Remove is only attempted for a type the context
                // holds. The descent also requires Remove to report success.
                if (context.Contains(child.Type) && context.Remove(child.Type))
                {
                    return GetContextLeafs(child.Children, context);
                }
            }
            // This also applies at the top level, so a context holding none of the tree's root
            // types gets linkables for those root types.
            return current;
        }
    }
}
