using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace com.dranelio.oxygen.admin.exceptions
{
    /// <summary>
    /// An Exception that occurs when a page wants to be modified by another with page fragment.
    /// Fragment name has became dissociated with an existing page.
    /// This leads an internal server 500 error.
    /// </summary>
    [SerializableAttribute]
    public class OxygenPageNameConflictException : Exception
    {
        public OxygenPageNameConflictException(List<OxygenAdminPageSearchable> pages)
        {
            PagesInConflict = pages;
        }
        
        public List<OxygenAdminPageSearchable> PagesInConflict { get; set; }
   
        public override string Message
        {
            get
            {
                // Unlike the similar conflict exceptions, this does not deduplicate, so a page
                // listed twice appears twice.
                StringBuilder message = new StringBuilder("The PAGE NAME comes into conflict with the page(s) : ");
                message.Append(Environment.NewLine);
                foreach (OxygenAdminPageSearchable page in PagesInConflict)
                {
                    message.AppendFormat("oxygen://page/{0}{1}", page.Id, Environment.NewLine);
                }
                return message.ToString();
            }
        }

    }
}
