/*
 * Adds two player-family lookups to the generic admin process, each passing straight to
 * AdminPlayerFamilyFactory and logging any exception under a fixed tag before rethrowing it.
 */
using com.dranelio.business.admin;
using com.dranelio.factory.admin;
using com.dranelio.logging;
using System;
using System.Collections.Generic;

namespace com.dranelio.process.admin
{
    public class AdminPlayerFamilyProcess : BaseAdminEntityProcess<AdminPlayerFamilyEntity>
    {
        public Dictionary<int, string> GetProducts(int pfmId)
        {
            Dictionary<int, string> entities = new Dictionary<int, string>();
            try
            {
                entities = AdminPlayerFamilyFactory.GetProducts(pfmId);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception with its stack trace, so callers still
                // see the factory's error after it is logged.
                Log.Error("AdminPlayerFamilyFactory.GetProducts", ex);
                throw;
            }
            return entities;
        }

        public int GetDefaultPRD(int pfmId, int cntId)
        {
            try
            {
                return AdminPlayerFamilyFactory.GetDefaultPRdId(pfmId, cntId);
            }
            catch (Exception ex)
            {
                Log.Error("AdminPlayerFamilyFactory.GetDefaultPRD", ex);
                throw;
            }
        }
    }
}
