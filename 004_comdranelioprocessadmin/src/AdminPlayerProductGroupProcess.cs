/*
 * After a player product group is saved, this copies the group's partner and picture down onto its
 * player products. The partner, picture and products are taken from this save's added associations
 * when present, otherwise from the group's existing or stored associations. Each product is then
 * reloaded, its first stored partner swapped for the group's partner, its picture id and vignette
 * updated, and saved. The base post-save step runs last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminPlayerProductGroupProcess : BaseAdminEntityProcess<AdminPlayerProductGroupEntity>
    {
        public AdminPlayerProductGroupProcess()
        {
        }

        protected override void AfterSaveAdminEntity(AdminPlayerProductGroupEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            // Partner and picture are treated as single associations, and player products as a
            // list.
            IBaseAdminAssociationInfo adminPartner = null;
            IBaseAdminAssociationInfo adminPicture = null;
            List<IBaseAdminAssociationInfo> adminPlayerProducts = new List<IBaseAdminAssociationInfo>();            

            if (addedAssociations != null && addedAssociations.Count > 0)
            {
                // FirstOrDefault keeps only the first added partner and first added picture; any
                // further ones in the same save are ignored.
                adminPartner = addedAssociations.FirstOrDefault(e => e.Entity.DataType == AdminDataType.Partner); //Partner
                adminPicture = addedAssociations.FirstOrDefault(e => e.Entity.DataType == AdminDataType.Picture); //Picture

                foreach (IBaseAdminAssociationInfo association in addedAssociations)
                {
                    if (association.Entity.DataType == AdminDataType.Ply_Product) //PlayerProduct
                    {
                        adminPlayerProducts.Add(association);
                    }
                }
            }

            // When this save added no partner, the partner already on the group is used, so
            // products are still resynced on saves that changed other fields.
            if (adminPartner == null)
            {
                adminPartner = adminEntity.Associations.FirstOrDefault(e => e.Entity.DataType == AdminDataType.Partner); //Partner
            }

            if (adminPicture == null)
            {
                adminPicture = adminEntity.Associations.FirstOrDefault(e => e.Entity.DataType == AdminDataType.Picture); //Picture
            }

            // Stored products are read only when none were added in this save. For example, a save
            // that adds one product to a group of five updates only that one product.
            if (adminPlayerProducts.Count == 0)
            {
                adminPlayerProducts = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, adminEntity.NetsportId, AdminLanguage.NotSet, AdminDataType.Ply_Product).ToList();
            }

            // VIGNETTE: Get Picture first format URI for Vignette 480X270
            AdminPictureEntity partnerPicture = adminPicture != null
                ? AdminProcessHelper.AdminPictureP.GetAdminEntity(adminPicture.Entity.NetsportId, adminEntity.Language)
                : null;

            // Each product is reloaded by id in the group's language, so the stored product is
            // changed rather than the association's entity.
            foreach (var entry in adminPlayerProducts)
            {
                // Fresh lists for each product keep one product's partner changes out of the next
                // product's save.
                List<IBaseAdminAssociationInfo> addedPartners = new List<IBaseAdminAssociationInfo>();
                List<IBaseAdminAssociationInfo> removedPartners = new List<IBaseAdminAssociationInfo>();

                // Get original AdminPlayerProduct
                AdminPlayerProductEntity appEntity = AdminProcessHelper.AdminPlayerProductP.GetAdminEntity(entry.Entity.NetsportId, adminEntity.Language);

                // Get original Associations
                IBaseAdminAssociationInfo[] Partners = AdminProcessHelper.AdminPlayerProductP.GetAdminEntityAssociations(AdminDataType.Ply_Product, entry.Entity.NetsportId, AdminLanguage.NotSet, AdminDataType.Partner);

                // Associate / replace Partner associations
                if (Partners != null && Partners.Length > 0)
                {
                    // Only the first stored partner is scheduled for removal; any further partners
                    // on the product stay.
                    removedPartners.Add(Partners[0]);
                }
                addedPartners.Add(adminPartner);

                if (partnerPicture != null)
                {
                    // The picture id is set whenever the group has a picture, even if format 70 is
                    // missing and the vignette is left alone.
                    appEntity.PrdPictureId = partnerPicture.NetsportId;
                    // Builds the 480x270 vignette path from the original file's path without
                    // extension, the id of format 70 and the original extension. For example
                    // /img/a.jpg with format id 12 gives /img/a-12-480-270.jpg. Split('.') cuts at
                    // the first dot, so any dot in a folder name shortens the path. Without format
                    // 70 the vignette is left as it was.
                    var format70 = partnerPicture.Formats.FirstOrDefault(e => e.FormatId == 70);
                    if (format70 != null)
                        appEntity.PrdVignetteUrl = new Uri(partnerPicture.OriginalFilePath).AbsolutePath.Split('.')[0] + "-" + format70.PictureFormatId +
                            "-480-270" + Path.GetExtension(partnerPicture.OriginalFilePath);     // VIGNETTE Create picture 480X270 accordingly
                }

                // Save the PP
                AdminProcessHelper.AdminPlayerProductP.SaveAdminEntity(appEntity, addedPartners, removedPartners, user, false, false);
            }

            // Runs after every product has been saved, with the original arguments passed through
            // unchanged.
            base.AfterSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations, isUpdate, before);

        }
    }
}
