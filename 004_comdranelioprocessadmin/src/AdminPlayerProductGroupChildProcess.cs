/*
 * After a group child entity is saved, copies its stat table association and its picture onto each
 * linked player product and saves those products, then runs the base after-save logic. The stat
 * table and picture associations come first from the associations added in this save, falling back
 * to the entity's existing associations. The product links likewise come from added Ply_Product
 * associations, or, if none were added, from every product associated with the group child.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminPlayerProductGroupChildProcess : BaseAdminEntityProcess<AdminPlayerProductGroupChildEntity>
    {
        #region protected members
        protected override void AfterSaveAdminEntity(AdminPlayerProductGroupChildEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            IBaseAdminAssociationInfo association = null;
            IBaseAdminAssociationInfo picAssociation = null;
            List<IBaseAdminAssociationInfo> links = new List<IBaseAdminAssociationInfo>();

            // Null and empty lists of added associations are treated alike: everything then falls
            // back to the entity's existing associations.
            if (addedAssociations != null && addedAssociations.Count > 0)
            {
                association = addedAssociations.FirstOrDefault(e => e.Entity.DataType == AdminDataType.PlayerTableStat);
                picAssociation = addedAssociations.FirstOrDefault(e => e.Entity.DataType == AdminDataType.Picture);
                foreach (IBaseAdminAssociationInfo assoc in addedAssociations)
                {
                    if (assoc.Entity.DataType == AdminDataType.Ply_Product)
                        links.Add(assoc);
                }
            }
            if (association == null)
                association = adminEntity.Associations.FirstOrDefault(e => e.Entity.DataType == AdminDataType.PlayerTableStat);
            if (picAssociation == null)
                picAssociation = adminEntity.Associations.FirstOrDefault(e => e.Entity.DataType == AdminDataType.Picture);
            // If at least one product link was added in this save, only those products are
            // updated; products linked earlier are left alone.
            if (links.Count == 0)
                //We search the PlayerPlayerProducts attached to the AdminPlayerProductGroupChild
                links = AdminProcessHelper.AdminPlayerProductGroupChildP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroupChild, adminEntity.NetsportId, AdminLanguage.NotSet, AdminDataType.Ply_Product).ToList();
            // The picture is loaded once, in the entity's language, and reused for every product.
            AdminPictureEntity pic = picAssociation != null
                ? AdminProcessHelper.AdminPictureP.GetAdminEntity(picAssociation.Entity.NetsportId, adminEntity.Language)
                : null;
            foreach (IBaseAdminAssociationInfo link in links)
            {
                List<IBaseAdminAssociationInfo> cats = new List<IBaseAdminAssociationInfo>();
                List<IBaseAdminAssociationInfo> pic2cats = new List<IBaseAdminAssociationInfo>();
                AdminPlayerProductEntity product = AdminProcessHelper.AdminPlayerProductP.GetAdminEntity(link.Entity.NetsportId, adminEntity.Language);

                //We look for the PlayerTableStat already attached to the product
                IBaseAdminAssociationInfo[] categories = AdminProcessHelper.AdminPlayerProductP.GetAdminEntityAssociations(AdminDataType.Ply_Product, link.Entity.NetsportId, AdminLanguage.NotSet, AdminDataType.PlayerTableStat);
                // Only the product's first existing stat table association is collected; it goes
                // in the removed list of the product save, so it is swapped for the group child's
                // one.
                if (categories != null && categories.Length > 0)
                {
                    pic2cats.Add(categories[0]);
                }

                // The group child's stat table association is added even when none was found, in
                // which case a null entry goes into the list.
                cats.Add(association);

                if (pic != null)
                {
                    product.PrdPictureId = pic.NetsportId;
                    // The vignette URL is built only when the picture has a format whose FormatId
                    // is 70; otherwise the product keeps its previous vignette URL while its
                    // picture id still changes.
                    var format70 = pic.Formats.FirstOrDefault(e => e.FormatId == 70);
                    // The Uri constructor needs an absolute URI in OriginalFilePath. Its path is
                    // cut at the first dot, and the format id, a fixed size suffix and the
                    // original extension are appended, so "/pics/a.jpg" with PictureFormatId 12
                    // gives "/pics/a-12-480-270.jpg".
                    if (format70 != null)
                        product.PrdVignetteUrl = new Uri(pic.OriginalFilePath).AbsolutePath.Split('.')[0] + "-" +
                                                 format70.PictureFormatId + 
                                                 "-480-270" + Path.GetExtension(pic.OriginalFilePath);
                }

                // Each product is saved on its own with the same user, before the base after-save
                // logic runs.
                AdminProcessHelper.AdminPlayerProductP.SaveAdminEntity(product, cats, pic2cats, user, false, false);
            }

            base.AfterSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations, isUpdate, before);
        }
        #endregion
    }
}
