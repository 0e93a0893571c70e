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
    public class OxygenFragmentNameConflictException : Exception
    {
        public OxygenFragmentNameConflictException(List<OxygenAdminPageSearchable> pages)
        {
            PagesInConflict = pages;
        }
        
        public List<OxygenAdminPageSearchable> PagesInConflict { get; set; }
   
        public override string Message
        {
            get
            {
                StringBuilder message = new StringBuilder("A PAGE FRAGMENT comes into conflict with the page(s) : ");
                message.Append(Environment.NewLine);
                List<int> idsFound = new List<int>();
                foreach (OxygenAdminPageSearchable page in PagesInConflict)
                {
                    if (!idsFound.Contains(page.Id))
                    {
                        message.AppendFormat("oxygen://page/{0}{1}", page.Id, Environment.NewLine);
                        idsFound.Add(page.Id);
                    }
                }
                return message.ToString();
            }
        }

    }
}
