using System;

namespace com.dranelio.oxygen.admin.exceptions
{
	/// <summary>
	///  Exception thrown when Get All Source return false
	/// </summary>
    [SerializableAttribute]
    public class OxygenTemplateAssociatedToPageException : Exception
	{
        public OxygenTemplateAssociatedToPageException(OxygenAdminPage[] pages)
		{
            OxygenAdminPagesAssociated = pages;
		}

        /// <summary>
        /// Get or set Name
        /// </summary>
        public OxygenAdminPage[] OxygenAdminPagesAssociated { get; set; }

		public override string Message
		{
			get
			{
                // The message is fixed. The related pages are available only through
                // OxygenAdminPagesAssociated.
                return string.Format("The template is associated with page");
			}
		}

	}
}
