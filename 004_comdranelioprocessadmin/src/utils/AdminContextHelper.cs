/*
 * Returns the child context collection configured for a data type, read from a shared cached
 * context configuration; when the type has no entry in its Forest, the result is null.
 */
using System.Transactions;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.process.admin.utils;
using com.dranelio.process.admin.utils.config;
using com.dranelio.toolkit;

namespace com.dranelio.process.admin.utils
{
    internal static class AdminContextHelper
    {
        static AdminContextHelper()
        {
        }

        internal static ContextChildrenCollection GetTree(AdminDataType type)
        {
            ContextCacheElement tree = SingletonHelper<ContextConfigCache>.Instance.Value;

            ContextChildrenCollection res = null;

            // Checking the key first makes an unknown type give null instead of a lookup
            // exception.
            if (tree.Forest.ContainsKey(type))
            {
                res = tree.Forest[type].Children;
            }

            return res;
        }
    }
}
