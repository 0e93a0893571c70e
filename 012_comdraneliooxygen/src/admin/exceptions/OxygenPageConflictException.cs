/*
 * Exception that lists the pages a page name or fragment clashes with, and builds its message from
 * that list when Message is read.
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
    public class OxygenPageConflictException : Exception
    {
        public OxygenPageConflictException(List<OxygenAdminPageSearchable> pages)
        {
            PagesInConflict = pages;
        }


        public List<OxygenAdminPageSearchable> PagesInConflict { get; set; }

        public override string Message
        {
            get
            {
                StringBuilder message = new StringBuilder("The page name or fragment comes into conflict with the page(s) ");
                // Holds the ids already written, so a page that appears more than once is listed
                // only at its first occurrence; for example, pages with ids 4, 7, 4 give two
                // lines.
                List<int> idsFound = new List<int>();
                foreach (OxygenAdminPageSearchable page in PagesInConflict)
                {
                    if (!idsFound.Contains(page.Id))
                    {
                        message.AppendFormat("{0} : oxygen://page/{1}{2}", page.Name, page.Id, Environment.NewLine);
                        idsFound.Add(page.Id);
                    }
                }
                return message.ToString();
            }
        }

    }
}
