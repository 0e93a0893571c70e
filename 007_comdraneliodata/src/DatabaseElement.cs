/*
 * Describes one database entry of the configuration section: its key name, provider type, main and
 * read-only connection strings, and a description. The static constructor builds the property
 * definitions once, and the Properties override hands that shared collection to the configuration
 * framework for every instance. Each typed property reads and writes its value through the
 * matching static ConfigurationProperty. The constructors fill the required values through the
 * private setters.
 */
using System;
using System.Configuration;

namespace com.dranelio.data
{
    internal class DatabaseElement : ConfigurationElement
    {
        #region Attributes names
        private const string ATTR_NAME = "name";
        private const string ATTR_TYPE = "type";
        private const string ATTR_SCNX = "connection";
        private const string ATTR_SCNX_READ = "connectionReadOnly";
        private const string ATTR_DESC = "description";
        #endregion
        #region Configuration Properties
        /// <summary>
        /// Shared by all instances, and assigned only after every property has been added in the
        /// static constructor.
        /// </summary>
        private static ConfigurationPropertyCollection s_properties;

        private static readonly ConfigurationProperty s_propName;
        private static readonly ConfigurationProperty s_propType;
        private static readonly ConfigurationProperty s_propCnx;
        private static readonly ConfigurationProperty s_propCnxRead;
        private static readonly ConfigurationProperty s_propDesc;
        static DatabaseElement()
        {
            ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();
            // The name is both required and the key, which DatabaseCollection returns from
            // GetElementKey to index entries.
            s_propName = new ConfigurationProperty(
                ATTR_NAME
                , typeof(Database)
                , null
                , ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey
                );
            _properties.Add(s_propName);
            // When no type is given, the default is SqlServer2008, which is one of the types
            // DbFactory maps to SQL Server classes.
            s_propType = new ConfigurationProperty(
                ATTR_TYPE
                , typeof(DatabaseType)
                , DatabaseType.SqlServer2008
                , ConfigurationPropertyOptions.IsRequired
                );
            _properties.Add(s_propType);
            s_propCnx = new ConfigurationProperty(
                ATTR_SCNX
                , typeof(string)
                , null
                , ConfigurationPropertyOptions.IsRequired
                );
            _properties.Add(s_propCnx);
            // Description and connectionReadOnly are optional and carry no default, so their
            // getters yield null when the attribute is absent.
            s_propDesc = new ConfigurationProperty(
                ATTR_DESC
                , typeof(string)
                );
            _properties.Add(s_propDesc);
            s_propCnxRead = new ConfigurationProperty(
                ATTR_SCNX_READ
                , typeof(string)
                , null
                );
            _properties.Add(s_propCnxRead);

            s_properties = _properties;
        }
        #endregion
        #region Constructors
        internal DatabaseElement() : base() { }
        /// <summary>
        /// Chains to the parameterless constructor, then sets values through the private setters,
        /// so an empty connection string throws here.
        /// </summary>
        internal DatabaseElement(Database name, DatabaseType type, string cnxString) : this()
        {
            this.Name = name;
            this.DatabaseType = type;
            this.Connection = cnxString;
        }
        /// <summary>
        /// Builds on the three-argument constructor, so the read-only connection is set last and
        /// may be left null.
        /// </summary>
        internal DatabaseElement(Database name, DatabaseType type, string cnxString, string cnxReadString) : this(name, type, cnxString)
        {
            this.ReadOnlyConnection = cnxReadString;
        }
        #endregion
        #region Properties
        /// <summary>
        /// The framework reads property definitions from this override, and every instance gets the
        /// single collection built in the static constructor.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties { get { return s_properties; } }
        [ConfigurationProperty(ATTR_NAME, IsKey = true, IsRequired = true)]
        internal Database Name
        {
            get { return (Database)this[s_propName]; }
            private set { this[s_propName] = value; }
        }
        [ConfigurationProperty(ATTR_TYPE, IsRequired = true, DefaultValue = DatabaseType.SqlServer2008)]
        internal DatabaseType DatabaseType
        {
            get { return (DatabaseType)this[s_propType]; }
            private set { this[s_propType] = value; }
        }
        [ConfigurationProperty(ATTR_SCNX, IsRequired = true)]
        internal string Connection
        {
            get { return this[s_propCnx] as string; }
            private set
            {
                if (string.IsNullOrEmpty(value)) throw new ArgumentOutOfRangeException(com.dranelio.data.Properties.Resources.Database_NotSupported);
                this[s_propCnx] = value;
            }
        }
        [ConfigurationProperty(ATTR_DESC)]
        internal string Description
        {
            get { return this[s_propDesc] as string; }
            set { this[s_propDesc] = value; }
        }
        [ConfigurationProperty(ATTR_SCNX_READ)]
        internal string ReadOnlyConnection
        {
            get { return this[s_propCnxRead] as string; }
            set { this[s_propCnxRead] = value; }
        }
        #endregion
    }
}
