using System.Collections.Generic;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;

namespace com.dranelio.factory.admin.utils
{
    /// <summary>
    /// Names of the id parameters and columns of each data type in the admin procedures, and the
    /// parameters of the unique associations that a save sends beside the entity's own values.
    /// </summary>
    public static class QueryHelper
    {
        /// <summary>
        /// Table prefix of each data type; the id column and parameter is the prefix followed by
        /// "_ID" (Sport gives SPO_ID, sent as @SPO_ID and returned as @OUTPUT_SPO_ID).
        /// </summary>
        private static readonly Dictionary<AdminDataType, string> TypePrefixes = new Dictionary<AdminDataType, string>
        {
            { AdminDataType.Sport, "SPO" },
            { AdminDataType.Player, "PEI" },
            { AdminDataType.Team, "TIN" },
            { AdminDataType.Event, "SPE" },
            { AdminDataType.Match, "MAI" },
            { AdminDataType.Venue, "ZVI" },
            { AdminDataType.Round, "ROI" },
            { AdminDataType.Group, "RGI" },
            { AdminDataType.Country, "CNT" },
            { AdminDataType.Agency, "WAG" },
            { AdminDataType.Competition, "COM" },
            { AdminDataType.Gender, "SSI" },
            { AdminDataType.Story, "STO" },
            { AdminDataType.Discipline, "EDI" },
            { AdminDataType.Video, "VID" },
            { AdminDataType.Picture, "PIC" },
            { AdminDataType.Topic, "TOP" },
            { AdminDataType.Family, "FAM" },
            { AdminDataType.Season, "SEA" },
            { AdminDataType.Slideshow, "SLS" },
            { AdminDataType.Label, "LAB" },
            { AdminDataType.User, "USL" },
            { AdminDataType.VodGroup, "VOG" },
            { AdminDataType.LiveCoverageGroup, "LIC" },
            { AdminDataType.RecurringEvent, "REV" },
            { AdminDataType.Standing, "STR" },
            { AdminDataType.City, "CIT" },
            { AdminDataType.List, "LST" },
            { AdminDataType.Ply_Family, "PFM" },
            { AdminDataType.Ply_Product, "PRD" },
            { AdminDataType.Ply_Stream, "STR" },
            { AdminDataType.Ply_VideoPremiumGroup, "VPG" },
            { AdminDataType.Ply_Offer, "OFF" },
            { AdminDataType.Ply_Country, "PCN" },
            { AdminDataType.Menu, "MNU" },
            { AdminDataType.Profile, "EQP" },
            { AdminDataType.QuickPoll, "QPO" },
            { AdminDataType.Ply_PrdGroup, "GRP" },
            { AdminDataType.LiveIcon, "ICO" },
            { AdminDataType.DataProvider, "PVD" },
            { AdminDataType.Animation, "ANI" },
            { AdminDataType.Channel, "VIC" },
            { AdminDataType.PromotionList, "POL" },
            { AdminDataType.Ply_CableOperator, "PCO" },
            { AdminDataType.Ply_BroadcastingTemplate, "PBT" },
            { AdminDataType.Ply_PrdGroupChild, "GRC" },
            { AdminDataType.Ply_Channel, "PCH" },
            { AdminDataType.Tag, "TAG" },
            { AdminDataType.Classification, "CLA" },
            { AdminDataType.AliasUrl, "ALU" },
        };

        /// <summary>
        /// Id column and parameter name (without "@") of a data type, e.g. "STO_ID" for Story.
        /// A type without a prefix is named after its enum member: "XYZ_ID".
        /// </summary>
        public static string GetTypeString(this AdminDataType dataType)
        {
            string prefix;
            if (!TypePrefixes.TryGetValue(dataType, out prefix))
                prefix = dataType.ToString().ToUpperInvariant();
            return prefix + "_ID";
        }

        /// <summary>
        /// Sends the id of the mandatory unique association of the given type (the stored one on
        /// update unless it is removed, else the first added one) as "@XXX_ID", and returns it.
        /// </summary>
        public static int ManageMandatoryUniqueAssocQuery(this Query query, AdminDataType dataType, IAdminEntity adminObject,
            List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate)
        {
            int id = AssociationHelper.GetMandatoryUniqueAssociationId(adminObject, dataType, addedAssociations, removedAssociations, isUpdate);
            query.CreateParameter("@" + GetTypeString(dataType), id);
            return id;
        }

        /// <summary>
        /// Sends "@XXX_ID" only when the optional unique association of the given type changes:
        /// the added id, or NULL when it is only removed. Returns the added id, or -1.
        /// </summary>
        public static int ManageOptionalUniqueAssocQuery(this Query query, AdminDataType dataType, IAdminAssociable adminObject,
            List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations)
        {
            bool updateAssociation;
            int id = AssociationHelper.GetOptionalUniqueAssociationId(adminObject, dataType, addedAssociations, removedAssociations, out updateAssociation);
            if (updateAssociation)
                query.CreateParameter("@" + GetTypeString(dataType), Query.GetSqlValue(id));
            return id;
        }

        /// <summary>
        /// Keeps the family association in step with the sport: the family of the given sport is
        /// added when the entity does not have it yet, and the other families it holds are removed.
        /// </summary>
        public static void ManageFamilyAssocQuery(int sportId, IAdminEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations,
            ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate)
        {
            if (addedAssociations == null) addedAssociations = new List<IBaseAdminAssociationInfo>();
            if (removedAssociations == null) removedAssociations = new List<IBaseAdminAssociationInfo>();

            IAdminReference[] families = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Sport, sportId, AdminDataType.Family);
            int familyId = families != null && families.Length > 0 ? families[0].NetsportId : -1;

            // families stored with the entity (on update), without those being removed
            var current = new List<IBaseAdminAssociationInfo>();
            if (isUpdate && adminObject.Associations != null)
                current.AddRange(adminObject.Associations.Where(a => a.Entity.DataType == AdminDataType.Family));
            var removed = removedAssociations;
            current.RemoveAll(a => removed.Any(r => r.Entity.DataType == AdminDataType.Family && r.Entity.NetsportId == a.Entity.NetsportId));
            // families added by the caller
            current.AddRange(addedAssociations.Where(a => a.Entity.DataType == AdminDataType.Family));

            foreach (var family in current)
            {
                if (family.Entity.NetsportId != familyId)
                {
                    addedAssociations.Remove(family);
                    if (isUpdate && adminObject.Associations.Contains(family) && !removedAssociations.Contains(family))
                        removedAssociations.Add(family);
                }
            }

            if (familyId != -1 && !current.Any(a => a.Entity.NetsportId == familyId))
            {
                var family = new AdminEntityLocalized(AdminDataType.Family, adminObject.Language) { NetsportId = familyId, LocalizedName = families[0] is IAdminLocalized ? ((IAdminLocalized)families[0]).LocalizedName : null };
                addedAssociations.Add(new BaseAdminAssociationInfo(family, adminObject.DataProvider));
            }
        }
    }
}
