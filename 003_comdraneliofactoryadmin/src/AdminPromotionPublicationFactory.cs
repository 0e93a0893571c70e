/*
 * Loads and saves the promotions published in a promotion container for a partner and language,
 * through stored procedures on the DataWarehouse database. Partner codes from the rows are
 * resolved against AdminPublicationFactory.AdminPartners. A saved promotion list is sent as
 * ordered (order, id) pairs in a single table parameter.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace com.dranelio.factory.admin
{
    public class AdminPromotionPublicationFactory
    {
        #region Const
        private const string PS_ADMIN_PROMOTION_PARTNER = "V6PS_ADMIN_PROMOTION_PARTNER";
        private const string PS_ADMIN_PROMOTION_PUBLICATION = "V6PS_ADMIN_PROMOTION_PUBLICATION";
        private const string PI_ADMIN_PROMOTION_PUBLICATION = "V6PI_ADMIN_PROMOTION_PUBLICATION";

       public static readonly Dictionary<string, AdminPromotionPartner> AdminPromotionPartners = null;
       #endregion

       /// <summary>
       /// Returns one entry per row, in row order. An entry stays null when its PAR_CODE_CH is not
       /// a key in AdminPartners, so the array length always equals the row count. Returns null
       /// when there are no rows.
       /// </summary>
       public AdminPromotionPartner[] GetAdminPromotionPartners(AdminPromotionContainer container)
		{
			Query query = new Query();
			query.CreateParameter("@POC_ID", container.NetsportId);
			DataRowCollection rows = query.GetRowsFromSP(Database.DataWarehouse, PS_ADMIN_PROMOTION_PARTNER);
			if ((rows != null) && (rows.Count > 0))
			{
				AdminPromotionPartner[] arPartners = new AdminPromotionPartner[rows.Count];
				for (int i = 0; (i < arPartners.Length); i++)
				{
					AdminPartner partner = null;
					AdminPublicationFactory.AdminPartners.TryGetValue((string)rows[i]["PAR_CODE_CH"], out partner);
					if (partner != null)
					{
						AdminLanguage language = (AdminLanguage)rows[i]["LAN_ID"];
						arPartners[i] = new AdminPromotionPartner(partner,language);
					}
				}
				return arPartners;
			}
			return null;
		}
       public AdminPublicationPromotion[] GetAdminPublicationPromotions(AdminPromotionContainer container, AdminLanguage language, AdminPartner partnerCode)
        {
            Query query = new Query();

            query.CreateParameter("@POC_ID", container.NetsportId);
            query.CreateParameter("@LAN_ID", (int)language);
            // Without a partner, the code parameter is not bound.
            if (partnerCode != null)
            {
                query.CreateParameter("@PAR_CODE_CH", partnerCode.Code);
            }
            DataRowCollection rows = query.GetRowsFromSP(Database.DataWarehouse, PS_ADMIN_PROMOTION_PUBLICATION);

            if ((rows != null) && (rows.Count > 0))
            {
                AdminPublicationPromotion[] arPromotions = new AdminPublicationPromotion[rows.Count];
                for (int i = 0; (i < arPromotions.Length); ++i)
                {
                    // With a partner, promotions are numbered from 1 in row order; for example,
                    // the third row gets 3. Without a partner, the parameterless constructor is
                    // used.
                    if (partnerCode != null)
                    {
                        arPromotions[i] = new AdminPublicationPromotion(i + 1);
                    }
                    else
                    {
                        arPromotions[i] = new AdminPublicationPromotion();
                    }
                    arPromotions[i].NetsportId = (int)rows[i]["POL_ID"];
                    arPromotions[i].Name = (string)rows[i]["POL_NAME_CH"];
                    // The partner is wrapped even when partnerCode is null, so every result
                    // carries the requested language.
                    arPromotions[i].Partner = new AdminPromotionPartner(partnerCode, language);
                    arPromotions[i].Language = language;
                    arPromotions[i].Container = container;                   
                }
                return arPromotions;
            }
            else
            {
                return null;
            }
        }

        public void SaveAdminPublicationPromotions(AdminPromotionContainer container, AdminPartner partnerCode, AdminLanguage language, IEnumerable<AdminPublicationPromotion> promotions)
        {
            Query query = new Query();

            query.CreateParameter("@POC_ID", container.NetsportId);
            query.CreateParameter("@PAR_CODE_CH", partnerCode.Code);
            query.CreateParameter("@LAN_ID", (int)language);

            List<object[]> items = new List<object[]>(promotions.Count());
            foreach(AdminPublicationPromotion promotion in promotions)
            {
                items.Add(new object[] { promotion.Order, Query.GetSqlValue(promotion.NetsportId) });
            }
            query.CreateParameter("@TVP_ITEMS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT, items.ToArray()));
           
            query.ExecuteProcedure(Database.DataWarehouse, PI_ADMIN_PROMOTION_PUBLICATION);
        }
    }
}
