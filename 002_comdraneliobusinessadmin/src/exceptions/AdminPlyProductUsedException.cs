/*
 * Exception with no data whose Message is a fixed French text saying the selected product is
 * already associated with another stream.
 */
#region Using directives

using System;
using com.dranelio.business.admin;

#endregion

namespace com.dranelio.business.admin.exceptions
{
    public class AdminPlyProductUsedException : Exception
    {
        #region Constructors

        public AdminPlyProductUsedException()
            : base()
        {
        }
        #endregion

        #region Properties

        public override string Message
        {
            get { return string.Format("Le Produit séléctionné est déjà associé à un autre Stream ! "); }
        }
        #endregion
    }
}
