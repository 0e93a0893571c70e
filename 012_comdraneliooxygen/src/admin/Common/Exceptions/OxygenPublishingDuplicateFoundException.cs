/*
 * Exception that holds each conflicting page or property with its duplicate text, and builds them
 * into one message on demand by reading the dictionary only when Message is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace com.dranelio.oxygen.admin.Common.Exceptions
{
	[Serializable]
	public class OxygenPublishingDuplicateFoundException : Exception
	{
		public OxygenPublishingDuplicateFoundException(Dictionary<BaseOxygenContextualEntity, string> entities)
		{
			EntitiesInConflit = entities;
		}

		public Dictionary<BaseOxygenContextualEntity, string> EntitiesInConflit { get; set; }

		public override string Message
		{
			get
			{
				var message = new StringBuilder();
				message.Append("Publishing conflict with : ");
                // Entries follow the dictionary's key order and are appended back to back with no
                // separator; a key that is neither a page nor a property adds nothing.
                foreach (var entity in EntitiesInConflit.Keys)
				{
                    if (entity is OxygenAdminPage)
					{
                        message.Append(string.Format("Page id:{0} - Name \"{1}\" duplicate found : {2}", entity.Id, entity.Name, EntitiesInConflit[entity]));
					}
                    if (entity is OxygenAdminProperty)
                    {
                        message.Append(string.Format("Property id:{0} - Name \"{1}\" duplicate found : {2}", entity.Id, entity.Name, EntitiesInConflit[entity]));
                    }
				}
				return message.ToString();
			}
		}

	}
}
