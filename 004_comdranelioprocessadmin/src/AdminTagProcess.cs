/*
 * Adds a tag list lookup to the generic admin entity process for tags. The lookup forwards the
 * language to the tag factory, with no logging or timing around it.
 */
using System.Collections.Generic;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;


namespace com.dranelio.process.admin
{
    public class AdminTagProcess : BaseAdminEntityProcess<AdminTagEntity>
    {
        #region Public Methods

        public List<IAdminListable> GetTags(AdminLanguage language)
        {
            return AdminFactoryHelper.AdminTagF.GetTags(language);
        }        

        #endregion
    }
}
