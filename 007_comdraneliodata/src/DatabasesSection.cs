/*
 * Represents the dranelio.databases configuration section. Its database entries sit directly under
 * the section node because the single collection property is marked as the default collection.
 * GetSection checks a raw XML node and deserializes it into a new section instance, which the
 * legacy handler then returns.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Xml;


namespace com.dranelio.data
{
	public class DatabasesSection : ConfigurationSection
	{
		#region Attributes
		internal const string SECTION_NODE = "dranelio.databases";
		#endregion
		#region Configuration Properties
		private static ConfigurationPropertyCollection s_properties;
		private static ConfigurationProperty s_propDatabases;
		static DatabasesSection()
		{
			s_propDatabases = new ConfigurationProperty(null, typeof(DatabaseCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
			ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();
			_properties.Add(s_propDatabases);
			s_properties = _properties;
		}
		#endregion
		#region Properties
		protected override ConfigurationPropertyCollection Properties { get { return s_properties; } }
		[ConfigurationProperty("", IsDefaultCollection = true)]
		internal DatabaseCollection Databases { get { return this[s_propDatabases] as DatabaseCollection; } }
		internal static DatabasesSection GetSection(XmlNode node)
		{
			if (node == null) throw new ArgumentNullException("section");
			// Anything other than an element named dranelio.databases is rejected with an
			// ApplicationException that names both the expected and the actual node.
			if (node.Name != SECTION_NODE || node.NodeType != XmlNodeType.Element)
				throw new ApplicationException(string.Format(CultureInfo.InvariantCulture, com.dranelio.data.Properties.Resources.DatabasesSection_UnrecognizedNode, SECTION_NODE, node.Name));

			DatabasesSection sec = new DatabasesSection();
			// DeserializeSection reads the node through an XmlNodeReader and fills the default
			// collection.
			sec.DeserializeSection(new XmlNodeReader(node));
			return sec;
		}
		#endregion
	}
}
