/*
 * Exception that holds the page metadata entries clashing on name or fragment, and formats them
 * into lines of name and oxygen link when Message is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// Exception thrown when a page conflict has heap place
    /// </summary>
    [Serializable]
    public class OxygenPageMetadataConflictException : Exception
    {
        public OxygenPageMetadataConflictException(List<OxygenAdminPageMetadataSearchable> pageMetadatas)
        {
            PageMetadatasInConflict = pageMetadatas;
        }
        
        public List<OxygenAdminPageMetadataSearchable> PageMetadatasInConflict { get; set; }
   
        public override string Message
        {
            get
            {
                StringBuilder message = new StringBuilder("The page metadata name or fragment comes into conflict with the page metadata(s) ");
                // Tracks the ids already written so repeats are skipped; with ids 3, 3, 8 the
                // message shows two lines, each ending in a newline, and the first one sits on the
                // same line as the opening text.
                List<int> idsFound = new List<int>();
                foreach (OxygenAdminPageMetadataSearchable pageMetadata in PageMetadatasInConflict)
                {
                    if (!idsFound.Contains(pageMetadata.Id))
                    {
                        message.AppendFormat("{0} : oxygen://pagemetadata/{1}{2}", pageMetadata.Name, pageMetadata.Id, Environment.NewLine);
                        idsFound.Add(pageMetadata.Id);
                    }
                }
                return message.ToString();
            }
        }

    }
}
