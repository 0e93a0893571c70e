/*
 * Admin process for player products that expands a newly saved product into per-device products
 * and default streams. BeforeSaveAdminEntity classifies a new product by the device marker in its
 * name, tagging unmarked names as PC, and records the result in instance flags.
 * AfterSaveAdminEntity reads and clears those flags after the base save. A PC product gets one
 * stream and six device clones that keep its offer associations. TV, XBOX and WPHONE products get
 * one stream, while IOS, ANDROID and 2NDSCREENIOS products get four.
 */
using System.Collections.Generic;

using com.dranelio.business.admin;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.process.admin.utils;
using System;

namespace com.dranelio.process.admin
{
    public class AdminPlayerProductProcess : BaseAdminEntityProcess<AdminPlayerProductEntity>
    {
        /// <summary>
        /// Set by BeforeSaveAdminEntity and read by AfterSaveAdminEntity on the same instance; each
        /// flag is cleared as soon as it is acted on, so a later save of an existing product does
        /// not repeat the work.
        /// </summary>
        bool IsNewPCProduct = false;
        bool IsNewIOSProduct = false;
        bool IsNewTVProduct = false;
        bool IsNewANDROIDProduct = false;
        bool IsNewXBOXProduct = false;
        bool IsNewWPHONEProduct = false;
        bool IsNew2NDSCREENIOSProduct = false;

        public VignettesConfig GetVignettesConfig()
        {
            return AdminFactoryHelper.AdminPlayerProductF.GetVignettesUrls();
        }

        override protected object BeforeSaveAdminEntity(AdminPlayerProductEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            // -1 marks a product not yet stored; existing products skip classification and go
            // straight to the base save.
            if (adminEntity.NetsportId == -1)
            {
                if (addedAssociations == null) addedAssociations = new List<IBaseAdminAssociationInfo>();
                if (removedAssociations == null) removedAssociations = new List<IBaseAdminAssociationInfo>();

                // The entity's own associations become the added list passed to the base save,
                // replacing whatever the caller supplied.
                addedAssociations = adminEntity.Associations;

                // A name with none of the device words is treated as PC and suffixed, so "Sport"
                // becomes "Sport ( PC )". The words are tested bare here but in brackets below, so
                // "Sport IOS" is neither tagged PC nor flagged for any device.
                if (!adminEntity.PrdName.Contains("IOS") && !adminEntity.PrdName.Contains("ANDROID") && !adminEntity.PrdName.Contains("TV") && !adminEntity.PrdName.Contains("XBOX") && !adminEntity.PrdName.Contains("WPHONE") && !adminEntity.PrdName.Contains("2NDSCREENIOS"))
                {
                    adminEntity.PrdName += " ( PC )";
                    IsNewPCProduct = true;

                }
                if (adminEntity.PrdName.Contains("( TV )")) IsNewTVProduct = true;
                if (adminEntity.PrdName.Contains("( IOS )")) IsNewIOSProduct = true;
                if (adminEntity.PrdName.Contains("( ANDROID )")) IsNewANDROIDProduct = true;
                if (adminEntity.PrdName.Contains("( XBOX )")) IsNewXBOXProduct = true;
                if (adminEntity.PrdName.Contains("( WPHONE )")) IsNewWPHONEProduct = true;
                if (adminEntity.PrdName.Contains("( 2NDSCREENIOS )")) IsNew2NDSCREENIOSProduct = true;
            }

            return base.BeforeSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations);
        }


        override protected void AfterSaveAdminEntity(AdminPlayerProductEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {

            // These steps run after the base save because the streams take their PrdId from the
            // product's NetsportId, which is still -1 in BeforeSaveAdminEntity.
            if (IsNewPCProduct)
            {
                IsNewPCProduct = false;

                AddAssociatedUniqueStream(adminEntity, user);

                // Each clone is saved through AdminPlayerProductP with a name ending in its device
                // marker, which is the form that BeforeSaveAdminEntity matches.
                AutoAddDEVICEProduct(adminEntity, user, "IOS");
                AutoAddDEVICEProduct(adminEntity, user, "ANDROID");
                AutoAddDEVICEProduct(adminEntity, user, "TV");
                AutoAddDEVICEProduct(adminEntity, user, "XBOX");
                AutoAddDEVICEProduct(adminEntity, user, "WPHONE");
                AutoAddDEVICEProduct(adminEntity, user, "2NDSCREENIOS");
            }

            if (IsNewTVProduct) { IsNewTVProduct = false; AddAssociatedUniqueStream(adminEntity, user); }

            if (IsNewIOSProduct) { IsNewIOSProduct = false; AddAssociatedMultipleStreams(adminEntity, user); }

            if (IsNewANDROIDProduct) { IsNewANDROIDProduct = false; AddAssociatedMultipleStreams(adminEntity, user); }

            if (IsNewXBOXProduct) { IsNewXBOXProduct = false; AddAssociatedUniqueStream(adminEntity, user); }

            if (IsNewWPHONEProduct) { IsNewWPHONEProduct = false; AddAssociatedUniqueStream(adminEntity, user); }

            if (IsNew2NDSCREENIOSProduct) { IsNew2NDSCREENIOSProduct = false; AddAssociatedMultipleStreams(adminEntity, user); }

            base.AfterSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations, isUpdate, before);
        }

        /// <summary>
        /// Copies only the listed descriptive fields into a fresh product stamped with the acting
        /// user and the current time, and leaves PrdName and associations to the caller.
        /// DataProvider in the initializer overrides the Dranelio value given to the constructor.
        /// </summary>
        private AdminPlayerProductEntity CloneProduct(AdminPlayerProductEntity adminEntity, AdminUserListable user)
        {
            AdminLanguage language = AdminLanguage.NotSet;
            AdminUserContactable usrContact = new AdminUserContactable { InternalName = user.InternalName, NetsportId = user.NetsportId };



            return new AdminPlayerProductEntity(language, new AdminUserDate(usrContact, DateTime.Now), AdminDataProvider.Dranelio)
                {
                    InternalName = adminEntity.InternalName,
                    LocalizedName = adminEntity.LocalizedName,
                    PfmId = adminEntity.PfmId,
                    PrdLangage = adminEntity.PrdLangage,
                    TprId = adminEntity.TprId,
                    ExTvScheduleChannelId = adminEntity.ExTvScheduleChannelId,
                    ExLabelPrdId = adminEntity.ExLabelPrdId,
                    ExLabelPrdCh = adminEntity.ExLabelPrdCh,
                    DataProvider = adminEntity.DataProvider,
                };

        }

        private void AutoAddDEVICEProduct(AdminPlayerProductEntity adminEntity, AdminUserListable user, string deviceName)
        {
            AdminPlayerProductEntity productForDeviceName = CloneProduct(adminEntity, user);
            // Keeps the text before "( PC )" and appends the device, so "Sport ( PC )" with "IOS"
            // gives "Sport " + " ( IOS )", which is "Sport  ( IOS )" with two spaces. If the name
            // has no "( PC )", IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            productForDeviceName.PrdName = adminEntity.PrdName.Substring(0, adminEntity.PrdName.IndexOf("( PC )")) + string.Format(" ( {0} )", deviceName);

            List<IBaseAdminAssociationInfo> AddedAssoc = new List<IBaseAdminAssociationInfo>();
            // Only offer associations are carried over: the same association object goes into the
            // clone's list, and a new Dranelio-provider association goes into the added list for
            // the save.
            foreach (IBaseAdminAssociationInfo association in adminEntity.Associations)
            {

                if (association.Entity.DataType == AdminDataType.Ply_Offer)
                {

                    AddedAssoc.Add(new BaseAdminAssociationInfo { Entity = association.Entity, Provider = AdminDataProvider.Dranelio });
                    productForDeviceName.Associations.Add(association);
                }

            }

            SaveProductEntity(productForDeviceName, user, AddedAssoc);
        }

        /// <summary>
        /// Wraps the product as a Dranelio external entity and saves it with the given added list
        /// and an empty removed list.
        /// </summary>
        private void SaveProductEntity(AdminPlayerProductEntity adminEntity, AdminUserListable user, List<IBaseAdminAssociationInfo> AddedAssoc)
        {
            AdminExternalEntity<AdminPlayerProductEntity> adminExtEntity;
            List<IBaseAdminAssociationInfo> RemovedAssoc = new List<IBaseAdminAssociationInfo>();
            adminExtEntity = new AdminExternalEntity<AdminPlayerProductEntity> { Entity = adminEntity, ExternalProvider = AdminDataProvider.Dranelio };


            AdminProcessHelper.AdminPlayerProductP.SaveAdminEntity(adminExtEntity, AddedAssoc, RemovedAssoc, false, user);
        }

        /// <summary>
        /// Creates one default stream with order 1. The stream is linked to the product both in its
        /// own association list and in the added list passed to the stream save.
        /// </summary>
        private void AddAssociatedUniqueStream(AdminPlayerProductEntity adminEntity, AdminUserListable user)
        {
            AdminLanguage language = AdminLanguage.NotSet;
            AdminUserContactable usrContact = new AdminUserContactable { InternalName = user.InternalName, NetsportId = user.NetsportId };
            AdminPlayerStreamEntity pEntity = new AdminPlayerStreamEntity(language, new AdminUserDate(usrContact, DateTime.Now), AdminDataProvider.Dranelio);
            pEntity.InternalName = adminEntity.InternalName;
            pEntity.PrdId = adminEntity.NetsportId;
            pEntity.StrIsDefault = true;

            // The name is built from the text around the first '('. For example, "Sport ( TV )"
            // gives "Sport " + " Stream (" + " TV )", which is "Sport  Stream ( TV )", and
            // anything after a second '(' is dropped. An InternalName without '(' leaves Split
            // with one element, and index [1] throws IndexOutOfRangeException.
            string device = adminEntity.InternalName.Split('(')[0] + " Stream (" + adminEntity.InternalName.Split('(')[1];


            pEntity.StrName = device;
            pEntity.StrOrder = 1;

            pEntity.Associations.Add(new BaseAdminAssociationInfo { Entity = adminEntity, Provider = AdminDataProvider.Dranelio });

            List<IBaseAdminAssociationInfo> AddedAssoc = new List<IBaseAdminAssociationInfo>();
            AddedAssoc.Add(new BaseAdminAssociationInfo { Entity = adminEntity, Provider = AdminDataProvider.Dranelio });
            AdminProcessHelper.AdminPlayerStreamP.SaveAdminEntity(pEntity, AddedAssoc, new List<IBaseAdminAssociationInfo>(), user, false, false);
        }

        private void AddAssociatedMultipleStreams(AdminPlayerProductEntity adminEntity, AdminUserListable user)
        {
            // Creates four streams with orders 1 to 4; they all share the same name, and every one
            // is marked default.
            for (int order = 0; order < 4; order++)
            {
                AddAssociatedStreamByOrder(adminEntity, user, order);
            }
        }

        private void AddAssociatedStreamByOrder(AdminPlayerProductEntity adminEntity, AdminUserListable user, int order)
        {
            AdminLanguage language = AdminLanguage.NotSet;
            AdminUserContactable usrContact = new AdminUserContactable { InternalName = user.InternalName, NetsportId = user.NetsportId };
            AdminPlayerStreamEntity pEntity = new AdminPlayerStreamEntity(language, new AdminUserDate(usrContact, DateTime.Now), AdminDataProvider.Dranelio);
            pEntity.InternalName = adminEntity.InternalName;
            pEntity.PrdId = adminEntity.NetsportId;
            pEntity.StrIsDefault = true;

            string device = adminEntity.InternalName.Split('(')[0] + " Stream (" + adminEntity.InternalName.Split('(')[1];


            pEntity.StrName = device;
            pEntity.StrOrder = order + 1;

            pEntity.Associations.Add(new BaseAdminAssociationInfo { Entity = adminEntity, Provider = AdminDataProvider.Dranelio });

            List<IBaseAdminAssociationInfo> AddedAssoc = new List<IBaseAdminAssociationInfo>();
            AddedAssoc.Add(new BaseAdminAssociationInfo { Entity = adminEntity, Provider = AdminDataProvider.Dranelio });
            AdminProcessHelper.AdminPlayerStreamP.SaveAdminEntity(pEntity, AddedAssoc, new List<IBaseAdminAssociationInfo>(), user, false, false);
        }
    }
}
