using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// An Exception that occurs when fragment wants to be modified by one or more pages
    /// with page Metadata URL. Fragment name has became dissociated with an existing page Metadata.
    /// This leads an internal server 500 error.
    /// </summary>
    [SerializableAttribute]
    public class OxygenPageMetadataFragmentNameConflictException : Exception
    {
        public OxygenPageMetadataFragmentNameConflictException(List<OxygenAdminPageMetadataSearchable> pageMetadatas)
        {
            PagesMetadatasInConflict = pageMetadatas;
        }
        
        public List<OxygenAdminPageMetadataSearchable> PagesMetadatasInConflict { get; set; }
   
        public override string Message
        {
            get
            {
                // Each distinct metadata id is written once, on its own line, in the order first
                // seen. A null list throws when the message is read, and an empty list gives just
                // the header.
                StringBuilder message = new StringBuilder("A PAGE FRAGMENT comes into conflict with the page metadata(s) : ");
                message.Append(Environment.NewLine);
                List<int> idsFound = new List<int>();
                foreach (OxygenAdminPageMetadataSearchable pageMetadata in PagesMetadatasInConflict)
                {
                    if (!idsFound.Contains(pageMetadata.Id))
                    {
                        message.AppendFormat("oxygen://pagemetadata/{0}{1}", pageMetadata.Id, Environment.NewLine);
                        idsFound.Add(pageMetadata.Id);
                    }
                }
                return message.ToString();
            }
        }

    }
}
