using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;

namespace com.dranelio.factory.admin.utils
{
    /// <summary>
    /// Builds the table-valued parameters that the admin saves send: association lists and the
    /// per-language rows of translated values.
    /// </summary>
    public static class AdminDataTableHelper
    {
        /// <summary>
        /// One row (type, id, provider) per association, for the generic entity procedures; null
        /// when there is no association, so that the parameter is left out.
        /// </summary>
        public static DataTable CreateEntitiesAssociationsDataTable(List<IBaseAdminAssociationInfo> associations)
        {
            if (associations == null || associations.Count == 0)
                return null;

            var values = associations.Select(a => new object[] { (int)a.Entity.DataType, a.Entity.NetsportId, (int)a.Provider }).ToArray();
            return Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT, values);
        }

        /// <summary>
        /// One row (type, id) per association; null when there is none.
        /// </summary>
        public static DataTable CreateNetsportAssociationsDataTable(List<IBaseAdminAssociationInfo> associations)
        {
            return CreateNetsportAssociationsDataTable(associations, null);
        }

        /// <summary>
        /// One row (type, id) per association of the given types (every type when the list is null
        /// or empty); null when no association is left.
        /// </summary>
        public static DataTable CreateNetsportAssociationsDataTable(List<IBaseAdminAssociationInfo> associations, ICollection<AdminDataType> dataTypes)
        {
            if (associations == null)
                return null;

            var values = associations
                .Where(a => dataTypes == null || dataTypes.Count == 0 || dataTypes.Contains(a.Entity.DataType))
                .Select(a => new object[] { (int)a.Entity.DataType, a.Entity.NetsportId })
                .ToArray();
            if (values.Length == 0)
                return null;

            return Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT, values);
        }

        /// <summary>
        /// The rows of translated values as a table of the given type: see CreateTranslationValuesList.
        /// </summary>
        public static DataTable CreateTranslationsDataTable(bool isUpdate, AdminLanguage language, AdminDataType dataType,
            object[] originalValues, object[] translatedValues, TableValueParameter tvp)
        {
            return Query.CreateParameterDatatable(tvp, CreateTranslationValuesList(isUpdate, language, dataType, originalValues, translatedValues, null, -1).ToArray());
        }

        /// <summary>
        /// Rows of (language id, values...). The original values go under NotSet (the internal,
        /// untranslated row) and the translated values under the entity's language. An update writes
        /// only these two rows (one when the language is NotSet); a creation also gives every other
        /// language (All excepted, it is never stored) a row with the original values, so that each
        /// language has its row from the start.
        /// languages, when given, restricts the creation rows to those languages; a language whose id
        /// is excludedLanguageId gets no row.
        /// </summary>
        public static List<object[]> CreateTranslationValuesList(bool isUpdate, AdminLanguage language, AdminDataType dataType,
            object[] originalValues, object[] translatedValues, ICollection<AdminLanguage> languages, int excludedLanguageId)
        {
            var rows = new List<object[]>();

            rows.Add(BuildRow(AdminLanguage.NotSet, language == AdminLanguage.NotSet ? translatedValues : originalValues));
            if (language != AdminLanguage.NotSet)
                rows.Add(BuildRow(language, translatedValues));

            if (!isUpdate)
            {
                foreach (AdminLanguage other in Enum.GetValues(typeof(AdminLanguage)))
                {
                    if (other == AdminLanguage.NotSet || other == AdminLanguage.All || other == language)
                        continue;
                    if (languages != null && !languages.Contains(other))
                        continue;
                    rows.Add(BuildRow(other, originalValues));
                }
            }

            rows.RemoveAll(row => (int)row[0] == excludedLanguageId && excludedLanguageId != -1);
            return rows;
        }

        private static object[] BuildRow(AdminLanguage language, object[] values)
        {
            var row = new object[(values == null ? 0 : values.Length) + 1];
            row[0] = (int)language;
            if (values != null)
                Array.Copy(values, 0, row, 1, values.Length);
            return row;
        }
    }
}
