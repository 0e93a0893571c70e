using System;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Holds one shared instance of T per type, created on first use.
    /// </summary>
    public static class SingletonHelper<T> where T : class
    {
        private static readonly Lazy<T> s_instance = new Lazy<T>(() => (T)Activator.CreateInstance(typeof(T), true));

        public static T Instance
        {
            get { return s_instance.Value; }
        }
    }
}
