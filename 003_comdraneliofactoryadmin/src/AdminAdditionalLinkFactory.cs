/*
 * Reads and writes additional links attached to an admin entity through stored procedures. A
 * static constructor loads every link type once into a shared array the first time the class is
 * used. Row mapping later resolves each link's type id against that array. Reading takes the
 * entity's id and data type, a language and an optional type filter. Saving sends all of the
 * entity's links for one language as a single table-valued parameter in one procedure call.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;

namespace com.dranelio.factory.admin
{
    public class AdminAdditionalLinkFactory
    {

        /// <summary>
        /// Runs once, before the first access to the class, so the type list stays fixed for the
        /// life of the process.
        /// </summary>
        static AdminAdditionalLinkFactory()
        {
            adminAdditionalLinkTypes = GetAdminAdditionalLinkTypes();
        }

        #region Members
        private static String PS_ADMIN_ADDITIONAL_LINK_TYPE = "V6PS_ADMIN_ADDITIONAL_LINK_TYPE";
        private static String PS_ADMIN_ADDITIONAL_LINK = "V6PS_ADMIN_ADDITIONAL_LINK";
        private static String PI_ADMIN_ADDITIONAL_LINK = "V6PI_ADMIN_ADDITIONAL_LINK";

        #endregion

        #region Properties

        /// <summary>
        /// Filled only by the static constructor. It is an empty array, not null, when the type
        /// query returns no rows. The field is readonly but its elements can still be replaced.
        /// </summary>
        public static readonly AdminAdditionalLinkType[] adminAdditionalLinkTypes;

        #endregion

        #region Private Methods
        private AdminAdditionalLink BuildAdminAdditionalLinkFromDataRow(DataRow row, AdminLanguage language)
        {
            // The id, URL, type id and category columns are read without DBNull checks, so they
            // must be present; language and label stay unset when their column is DBNull.
            AdminAdditionalLink link = new AdminAdditionalLink();
            link.NetsportId = (int)row["EAL_ID"];
            link.Url = (string)row["EAL_URL_CH"];
            if (row["LAN_ID"] != DBNull.Value)
            {
                link.Language = (AdminLanguage)row["LAN_ID"];
            }
            if (row["EAL_LABEL_CH"] != DBNull.Value)
            {
                link.Label = (string)row["EAL_LABEL_CH"];
            }
            // Looks the type up by id in the cached array; an id with no match leaves Type null.
            link.Type = adminAdditionalLinkTypes.FirstOrDefault(type => type.NetsportId == (int)row["EAT_ID"]);
            link.Category = (AdditionalLinkCategory)row["EAL_CATEGORY_NU"];
            return link;
        }

        private static AdminAdditionalLinkType BuildAdminAdditionalLinkTypeFromDataRow(DataRow row)
        {
            return new AdminAdditionalLinkType
                   {
                       NetsportId = (int) row["EAT_ID"],
                       Name = (string) row["EAT_NAME_CH"],
                   };
        }

        private static AdminAdditionalLinkType[] GetAdminAdditionalLinkTypes()
        {
            // Called from the static constructor, so it uses only static members; the procedure
            // takes no parameters.
            DataRowCollection rows = new Query().GetRowsFromSP(Database.Read, PS_ADMIN_ADDITIONAL_LINK_TYPE);
            if (rows != null && rows.Count > 0)
            {
                var types = new System.Collections.Generic.List<AdminAdditionalLinkType>(rows.Count);

                foreach (DataRow row in rows)
                {
                    types.Add(BuildAdminAdditionalLinkTypeFromDataRow(row));
                }

                return types.ToArray();
            }

            return new AdminAdditionalLinkType[0];
        }
        #endregion

        #region Public Methods

        public ObservableCollection<AdminAdditionalLink> GetAdminAdditionalLinks(com.dranelio.business.admin.IAdminReference entity, com.dranelio.business.admin.AdminLanguage language, AdminAdditionalLinkType type = null)
        {
            Query query = new Query();
            // The entity's id and data type together identify the owner of the links; the language
            // is sent as its integer value.
            query.CreateParameter("@REF_ID", entity.NetsportId);
            query.CreateParameter("@TYPE_NU", entity.DataType);
            query.CreateParameter("@LAN_ID", (int) language);
            // Without a type filter the @EAT_ID parameter is left out, so links of every type come
            // back.
            if (type != null)
            {
                query.CreateParameter("@EAT_ID", type.NetsportId);
            }
            DataRowCollection rows = query.GetRowsFromSP(Database.Read, PS_ADMIN_ADDITIONAL_LINK);
            if (rows != null && rows.Count > 0)
            {
                ObservableCollection<AdminAdditionalLink> collection = new ObservableCollection<AdminAdditionalLink>();
                foreach (DataRow row in rows)
                {
                    collection.Add(BuildAdminAdditionalLinkFromDataRow(row, language));
                }
                return collection;
            }

            // Both a null result and zero rows give an empty collection, never null.
            return new ObservableCollection<AdminAdditionalLink>();
        }

        public void SaveAdminAdditionalLinks(IAdminReference entity, AdminLanguage language, ObservableCollection<AdminAdditionalLink> additionalLinks)
        {
            Query query = new Query();
            query.CreateParameter("@REF_ID", entity.NetsportId);
            query.CreateParameter("@TYPE_NU", entity.DataType);
            query.CreateParameter("@LAN_ID", language);
            // Each link becomes one row, and its column order (id, language, type id, category,
            // URL, label) must match the table type. Every link needs a non-null Type. An empty
            // collection still sends a zero-row table.
            var values = new object[additionalLinks.Count][];
            for (int i = 0; i < additionalLinks.Count; i++)
            {
                // A link without a language passes null for that column.
                values[i] = new object[]
                            {
                                additionalLinks[i].NetsportId,
                                additionalLinks[i].Language.HasValue ? (object)additionalLinks[i].Language.Value : null,
                                additionalLinks[i].Type.NetsportId,
                                additionalLinks[i].Category,
                                additionalLinks[i].Url,
                                additionalLinks[i].Label
                            };
            }
            query.CreateParameter("@TVP_ADD_LINKS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_INT_CHAR_CHAR, values));
            query.ExecuteProcedure(Database.Read, PI_ADMIN_ADDITIONAL_LINK);
        }
        #endregion
    }
}
