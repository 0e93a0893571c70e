using System;

namespace com.dranelio.oxygen.admin.exceptions
{
	/// <summary>
	/// Exception thrown when Get a Template Source for a page not found
	/// </summary>
    [SerializableAttribute]
    public class OxygenTemplateNotFoundException : Exception
	{
		public OxygenTemplateNotFoundException(int pageId)
		{
			PageId = pageId;
		}

		/// <summary>
		/// Get or set Id
		/// </summary>
		public int PageId { get; set; }

		public override string Message
		{
			get
			{
				// The page id is included so that the failing page can be located.
				return string.Format("Template not found for the page Id {0}", PageId.ToString());
			}
		}

	}
}
