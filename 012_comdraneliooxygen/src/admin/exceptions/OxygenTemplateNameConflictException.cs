/*
 * Exception that holds templates whose name clashes, and lists their ids in the message when it is
 * read.
 */
using System;
using System.Collections.Generic;

namespace com.dranelio.oxygen.admin.exceptions
{
	/// <summary>
	///  Exception thrown when Save Template return false
	/// </summary>
    [SerializableAttribute]
    public class OxygenTemplateNameConflictException : Exception
	{
        public OxygenTemplateNameConflictException(IEnumerable<OxygenAdminEntitySearchable> templates)
		{
            OxygenAdminTemplateConflicted = templates;
		}

        /// <summary>
        /// Get or set Name
        /// </summary>
        public IEnumerable<OxygenAdminEntitySearchable> OxygenAdminTemplateConflicted { get; set; }

		public override string Message
		{
			get
			{
                string ids = string.Empty;
                // A separator is added whenever ids is already non-empty, so ids 12 and 30 give
                // "12, 30"; the sequence is enumerated again on every read of Message.
                foreach(OxygenAdminEntitySearchable template in OxygenAdminTemplateConflicted)
                {
                    if (!string.IsNullOrEmpty(ids))
                        ids += ", ";
                    ids += template.Id.ToString(); 
                }
                // An empty sequence leaves nothing after "id: " inside the parentheses.
                return string.Format("The template name conflict with template(s) (id: {0})", ids);
			}
		}

	}
}
