/*
 * Collects the database child elements of the databases section, creates a DatabaseElement for
 * each, and keys it by its Name value, so lookups by Database return that element.
 */
using System.Configuration;
namespace com.dranelio.data
{
	internal class DatabaseCollection : ConfigurationElementCollection
	{
		private const string NODE_NAME = "database";
		protected DatabaseCollection()
		{
			// Entries are written as database elements instead of the default add.
			base.AddElementName = NODE_NAME;
		}
		internal DatabaseElement this[string propertyName]
		{
			get { return this.BaseGet(propertyName) as DatabaseElement; }
		}
		internal DatabaseElement this[Database Name]
		{
			get { return this.BaseGet(Name) as DatabaseElement; }
		}
		protected override ConfigurationElement CreateNewElement()
		{
			return new DatabaseElement();
		}
		protected override object GetElementKey(ConfigurationElement element)
		{
			DatabaseElement db = element as DatabaseElement;
			return db.Name;
		}
	}
}
