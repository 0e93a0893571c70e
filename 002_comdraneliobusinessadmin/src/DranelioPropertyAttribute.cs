using System;

namespace com.dranelio.business.admin
{
    /// <summary>    
    /// Dranelio entity property attribute
    /// </summary>    
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false )]
    public sealed class DranelioPropertyAttribute : Attribute
    {}
}
