/*
 * Exception that holds page metadata entries whose name clashes, and turns them into a header
 * followed by one oxygen link per entry when Message is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown when a Property conflict is detected in a Domain
    /// </summary>
    [SerializableAttribute]
    public class OxygenPageMetadataNameConflictException : Exception
    {
        public OxygenPageMetadataNameConflictException(List<OxygenAdminPageMetadataSearchable> pams)
        {
            PageMetadatasInConflict = pams;
        }

        /// <summary>
        /// Gets or sets Properties in conflict
        /// </summary>
        public List<OxygenAdminPageMetadataSearchable> PageMetadatasInConflict { get; set; }

        public override string Message
        {
            get
            {
                StringBuilder message = new StringBuilder("The Page Metadata NAME comes into conflict with the pagemetadata(s) : ");
                // This newline puts every link on its own line below the header.
                message.Append(Environment.NewLine);
                // There is no id check here, so an entry listed twice yields two identical lines,
                // and an empty list leaves only the header.
                foreach (OxygenAdminPageMetadataSearchable pm in PageMetadatasInConflict)
                {
                    message.AppendFormat("oxygen://pagemetadata/{0}{1}", pm.Id, Environment.NewLine);
                }
                return message.ToString();
            }
        }
    }
}
