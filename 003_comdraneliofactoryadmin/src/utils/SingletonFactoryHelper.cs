using System;
using System.Linq;
using com.dranelio.business.admin;

namespace com.dranelio.factory.admin.utils
{
    /// <summary>
    /// Holds the one shared factory of the entity type T: the concrete class of this assembly that
    /// derives from BaseAdminEntityFactory&lt;T&gt;, created on first use.
    /// </summary>
    public static class SingletonFactoryHelper<T> where T : IAdminEntity
    {
        private static readonly Lazy<BaseAdminEntityFactory<T>> s_instance = new Lazy<BaseAdminEntityFactory<T>>(() =>
            (BaseAdminEntityFactory<T>)Activator.CreateInstance(FactoryTypeLookup.Find(typeof(BaseAdminEntityFactory<T>)), true));

        public static BaseAdminEntityFactory<T> Instance
        {
            get { return s_instance.Value; }
        }
    }

    /// <summary>
    /// Holds the one shared factory of the live comment element type T.
    /// </summary>
    public static class SingletonLiveCommentFactoryHelper<T> where T : IAdminLiveCommentElement
    {
        private static readonly Lazy<AdminLiveCommentElementFactoryT<T>> s_instance = new Lazy<AdminLiveCommentElementFactoryT<T>>(() =>
            (AdminLiveCommentElementFactoryT<T>)Activator.CreateInstance(FactoryTypeLookup.Find(typeof(AdminLiveCommentElementFactoryT<T>)), true));

        public static AdminLiveCommentElementFactoryT<T> Instance
        {
            get { return s_instance.Value; }
        }
    }

    internal static class FactoryTypeLookup
    {
        /// <summary>
        /// The single concrete class of this assembly assignable to baseType.
        /// </summary>
        internal static Type Find(Type baseType)
        {
            var found = typeof(FactoryTypeLookup).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && baseType.IsAssignableFrom(t))
                .ToArray();
            if (found.Length != 1)
                throw new InvalidOperationException(string.Format("{0} factories found for {1}", found.Length, baseType));
            return found[0];
        }
    }
}
