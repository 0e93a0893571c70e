using System.Collections.Generic;
using System.Linq;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Stateless helpers over association lists. Each type's authorized associations come from its
    /// entity class's EntityAuthorizedAssociations, selected in GetAuthorizedAssociations.
    /// </summary>
    public static class AssociationHelper
    {
        #region Business methods

        /// <summary>
        /// Get the mandatory associations for a given entity
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <returns>All the mandatory associations for this entity</returns>
        public static IEnumerable<AuthorizedAssociation> GetMandatoryAssociations(IAdminAssociable entity)
        {
            // The entity must not be null. Its AuthorizedAssociations is read at call time, not
            // when the result is enumerated.
            return GetMandatoryAssociations(entity.AuthorizedAssociations);
        }

        /// <summary>
        /// Get the mandatory associations for a given list of authorized associations
        /// </summary>
        /// <param name="authorizedAssociation">The list of authorized associations</param>
        /// <returns>All the mandatory associations of the authorized associations</returns>
        public static IEnumerable<AuthorizedAssociation> GetMandatoryAssociations(IEnumerable<AuthorizedAssociation> authorizedAssociation)
        {
            // Iterator method: nothing runs until the result is enumerated. A null list yields an
            // empty sequence instead of throwing.
            if (authorizedAssociation != null)
            {
                foreach (AuthorizedAssociation association in authorizedAssociation)
                {
                    if (association.IsMandatory)
                    {
                        yield return association;
                    }
                }
            }
        }

        /// <summary>
        /// Get the authorized association of an entity for a given datatype
        /// </summary>
        /// <param name="entityDataType">The entity type</param>
        /// <param name="dataType">The datatype to find the associazion</param>
        /// <returns>The authorized association of a given datatype for a given entity</returns>
        public static AuthorizedAssociation GetSpecificAuthorizedAssociation(AdminDataType entityDataType, AdminDataType dataType)
        {
            // Types not handled in GetAuthorizedAssociations give a null list, so this returns
            // null for them.
            return GetSpecificAuthorizedAssociation(GetAuthorizedAssociations(entityDataType), dataType);
        }

        /// <summary>
        /// Get the authorized association of an entity for a given datatype
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <param name="dataType">The datatype to find the associazion</param>
        /// <returns>The authorized association of a given datatype for a given entity</returns>
        public static AuthorizedAssociation GetSpecificAuthorizedAssociation(IAdminAssociable entity, AdminDataType dataType)
        {
            return GetSpecificAuthorizedAssociation(entity.AuthorizedAssociations, dataType);
        }

        /// <summary>
        /// Get the authorized association of an entity for a given datatype
        /// </summary>
        /// <param name="authorizedAssociation">The list of authorized associations</param>
        /// <param name="dataType">The datatype to find the associazion</param>
        /// <returns>The authorized association of a given datatype for a given entity</returns>
        public static AuthorizedAssociation GetSpecificAuthorizedAssociation(IEnumerable<AuthorizedAssociation> authorizedAssociation, AdminDataType dataType)
        {
            if (authorizedAssociation != null)
            {
                foreach (AuthorizedAssociation association in authorizedAssociation)
                {
                    // The first match in list order wins, so later entries with the same DataType
                    // are never returned.
                    if (association.DataType == dataType)
                    {
                        return association;
                    }
                }
            }

            // Null means the data type is not authorized for this entity. Callers such as
            // GetAssociations then yield nothing.
            return null;
        }

        /// <summary>
        /// Filter associations : removes the associations whose datatype belongs to a list, and returns the other associations
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <param name="typesToFilter">The datatypes of the association to filter</param>
        /// <returns>The association that does not belong to the list defined</returns>
        public static IEnumerable<IBaseAdminAssociationInfo> FilterAssociations(IAdminAssociable entity, ICollection<AdminDataType> typesToFilter)
        {
            // The entity must not be null. Only the filtering is deferred, not the read of
            // Associations.
            return FilterAssociations(entity.Associations, typesToFilter);
        }

        /// <summary>
        /// Filter associations : removes the associations whose datatype belongs to a list, and returns the other associations
        /// </summary>
        /// <param name="associations">The list of associations</param>
        /// <param name="typesToFilter">The datatypes of the association to filter</param>
        /// <returns>The association that does not belong to the list defined</returns>
        public static IEnumerable<IBaseAdminAssociationInfo> FilterAssociations(this IEnumerable<IBaseAdminAssociationInfo> associations, ICollection<AdminDataType> typesToFilter)
        {
            if (associations != null)
            {
                foreach (IBaseAdminAssociationInfo association in associations)
                {
                    // Each association must have a non-null Entity here. A null typesToFilter only
                    // fails once the result is enumerated.
                    if (!typesToFilter.Contains(association.Entity.DataType))
                    {
                        yield return association;
                    }
                }
            }
        }

        /// <summary>
        /// Extract associations : returns only the associations whose datatype belongs to a list
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <param name="typesToKeep">The type of associations to extract</param>
        /// <returns>The association that belong to the list defined</returns>
        public static IEnumerable<IBaseAdminAssociationInfo> ExtractAssociations(IAdminAssociable entity, ICollection<AdminDataType> typesToKeep)
        {
            // The entity must not be null. Only the extraction is deferred, not the read of
            // Associations.
            return ExtractAssociations(entity.Associations, typesToKeep);
        }

        /// <summary>
        /// Extract associations : returns only the associations whose datatype belongs to a list
        /// </summary>
        /// <param name="associations">The list of associations</param>
        /// <param name="typesToKeep">The type of associations to extract</param>
        /// <returns>The association that belong to the list defined</returns>
        public static IEnumerable<IBaseAdminAssociationInfo> ExtractAssociations(this IEnumerable<IBaseAdminAssociationInfo> associations, ICollection<AdminDataType> typesToKeep)
        {
            if (associations != null)
            {
                foreach (IBaseAdminAssociationInfo association in associations)
                {
                    // The same rules apply as in FilterAssociations: Entity must be non-null and
                    // typesToKeep is checked lazily. This is the exact complement of that filter
                    // for the same list.
                    if (typesToKeep.Contains(association.Entity.DataType))
                    {
                        yield return association;
                    }
                }
            }
        }

        /// <summary>
        /// Get all the association of a given datatype
        /// </summary>
        /// <typeparam name="T">The type of association</typeparam>
        /// <param name="entity">The entity</param>
        /// <param name="authorizedAssociation">The authorized association (contains the datatype of association)</param>
        /// <returns>The association of the given datatype</returns>
        public static IEnumerable<T> GetAssociations<T>(IAdminAssociable entity, AuthorizedAssociation authorizedAssociation) where T : class, IBaseAdminAssociationInfo
        {
            return GetAssociations<T>(entity.Associations, authorizedAssociation);
        }


        /// <summary>
        /// Get all the association of a given datatype
        /// </summary>
        /// <typeparam name="T">The type of association</typeparam>
        /// <param name="entity">The entity</param>
        /// <param name="dataType">The datatype to find the associazion</param>
        /// <returns>The association of the given datatype</returns>
        public static IEnumerable<T> GetAssociations<T>(IAdminAssociable entity, AdminDataType dataType) where T : class, IBaseAdminAssociationInfo
        {
            // If dataType is not among the entity's authorized associations, the lookup gives null
            // and the result is empty, even when associations of that type exist.
            return GetAssociations<T>(entity.Associations, GetSpecificAuthorizedAssociation(entity, dataType));
        }

        /// <summary>
        /// Get all the association of a given datatype
        /// </summary>
        /// <typeparam name="T">The type of association</typeparam>
        /// <param name="associations">The list of associations</param>
        /// <param name="authorizedAssociation">The list of authorized associations</param>
        /// <param name="dataType">The datatype to find the associazion</param>
        /// <returns>The association of the given datatype</returns>
        public static IEnumerable<T> GetAssociations<T>(IEnumerable<IBaseAdminAssociationInfo> associations, IEnumerable<AuthorizedAssociation> authorizedAssociation, AdminDataType dataType) where T : class, IBaseAdminAssociationInfo
        {
            return GetAssociations<T>(associations, GetSpecificAuthorizedAssociation(authorizedAssociation, dataType));
        }

        /// <summary>
        /// Get all the association of a given datatype
        /// </summary>
        /// <typeparam name="T">The type of association</typeparam>
        /// <param name="associations">The list of associations</param>
        /// <param name="entity">The IAdminAssociable entity</param>
        /// <param name="dataType">The datatype of the association</param>
        /// <returns>The association of the given datatype</returns>
        public static IEnumerable<T> GetAssociations<T>(IEnumerable<IBaseAdminAssociationInfo> associations, IAdminAssociable entity, AdminDataType dataType) where T : class, IBaseAdminAssociationInfo
        {
            // The data type is validated against the entity's authorized associations, but the
            // search runs over the supplied list, not over entity.Associations.
            return GetAssociations<T>(associations, GetSpecificAuthorizedAssociation(entity, dataType));
        }

        /// <summary>
        /// Get all the association of a given datatype
        /// </summary>
        /// <typeparam name="T">The type of association</typeparam>
        /// <param name="associations">The list of associations</param>
        /// <param name="authorizedAssociation">The authorized association (contains the datatype of association)</param>
        /// <returns>The association of the given datatype</returns>
        public static IEnumerable<T> GetAssociations<T>(IEnumerable<IBaseAdminAssociationInfo> associations, AuthorizedAssociation authorizedAssociation) where T : class, IBaseAdminAssociationInfo
        {
            // Only DataType is used from the authorized association. Either argument being null
            // gives an empty sequence.
            if (associations != null && authorizedAssociation != null)
            {
                foreach (IBaseAdminAssociationInfo assoc in associations)
                {
                    // Entries without an Entity are skipped rather than failing the whole
                    // enumeration.
                    if (assoc.Entity == null)
                    {
                        continue;
                    }
                    if (assoc.Entity.DataType == authorizedAssociation.DataType)
                    {
                        // Entries with the right DataType but a runtime type other than T are
                        // skipped silently. A wrong T therefore gives an empty result, not an
                        // error.
                        if (assoc is T)
                        {
                            yield return assoc as T;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the first association for a given dataType
        /// </summary>
        /// <typeparam name="T">The expected type of the association /</typeparam>
        /// <param name="entity">The entity containing the association</param>
        /// <param name="dataType">The data type of the entity to be returned</param>
        /// <returns>The first IAdminEntity found in the associations of type dataType of adminObject </returns>
        public static T GetFirstAssociation<T>(IAdminAssociable entity, AdminDataType dataType) where T : class, IBaseAdminAssociationInfo
        {
            // Returns on the first element, so the lazy sequence is enumerated only up to the
            // first match.
            foreach (T association in GetAssociations<T>(entity, dataType))
            {
                return association;
            }

            return null;
        }

        /// <summary>
        /// Gets the first association for a given dataType
        /// </summary>
        /// <typeparam name="T">The expected type of the association /</typeparam>
        /// <param name="associations">The list of associations</param>
        /// <param name="entity">The entity containing the association</param>
        /// <param name="dataType">The data type of the entity to be returned</param>
        /// <returns>The first IAdminEntity found in the specified associations of type dataType of adminObject </returns>
        public static T GetFirstAssociation<T>(IEnumerable<IBaseAdminAssociationInfo> associations, IAdminAssociable entity, AdminDataType dataType) where T : class, IBaseAdminAssociationInfo
        {
            foreach (T association in GetAssociations<T>(associations, entity, dataType))
            {
                return association;
            }

            return null;
        }

        /// <summary>
        /// Get the NetsportId the first association for a given dataType
        /// </summary>
        /// <typeparam name="T">The expected type of the association /</typeparam>
        /// <param name="entity">The entity containing the association</param>
        /// <param name="dataType">The data type of the entity to be returned</param>
        /// <returns>The NetsportId of the first association of type dataType, or -1 if none is found</returns>
        public static int GetFirstAssociationId<T>(IAdminAssociable entity, AdminDataType dataType) where T : class, IBaseAdminAssociationInfo
        {
            T association = GetFirstAssociation<T>(entity, dataType);
            if (association != null)
            {
                // -1 stands for "no association found". A real NetsportId of -1 could not be told
                // apart from it.
                return association.Entity.NetsportId;
            }

            return -1;
        }

        /// <summary>
        /// Get the NetsportId the first association for a given dataType
        /// </summary>
        /// <typeparam name="T">The expected type of the association /</typeparam>
        /// <param name="associations">The list of associations</param>
        /// <param name="entity">The entity containing the association</param>
        /// <param name="dataType">The data type of the entity to be returned</param>
        /// <returns>The NetsportId of the first association of type dataType in the specified associations, or -1 if none is found</returns>
        public static int GetFirstAssociationId<T>(IEnumerable<IBaseAdminAssociationInfo> associations, IAdminAssociable entity, AdminDataType dataType) where T : class, IBaseAdminAssociationInfo
        {
            T association = GetFirstAssociation<T>(associations, entity, dataType);
            if (association != null)
            {
                return association.Entity.NetsportId;
            }

            return -1;
        }

        /// <summary>
        /// The caller must ensure an association of this type exists after the change. A null
        /// result from GetMandatoryUniqueAssociation throws when Entity is read.
        /// </summary>
        public static int GetMandatoryUniqueAssociationId(IAdminEntity adminObject, AdminDataType assocDataType, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate)
        {
            return GetMandatoryUniqueAssociation(adminObject, assocDataType, addedAssociations, removedAssociations, isUpdate).Entity.NetsportId;
        }

        /// <summary>
        /// Get the first association of a mandatory and unique type
        /// Used for update/insert
        /// </summary>
        /// <param name="adminObject">The object that we want to get the NetsportId</param>
        /// <param name="assocDataType">The datatype of the association</param>
        /// <param name="addedAssociations">The list of added associations</param>
        /// <param name="removedAssociations">The list of removed associations</param>
        /// <param name="isUpdate">is the script adding or updating the object</param>
        /// <returns>The first association of this type in the modified list</returns>
        public static IBaseAdminAssociationInfo GetMandatoryUniqueAssociation(IAdminAssociable adminObject, AdminDataType assocDataType, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate)
        {
            IBaseAdminAssociationInfo selectedAssoc = null;

            // On insert, the entity's own associations are ignored and only the added list is
            // searched.
            if (isUpdate)
            {
                // If an association have been removed, we don't want to use the previous association.
                // If not, the previous assoc is the first to use in the modified list
                if (GetFirstAssociation<BaseAdminAssociationInfo>(removedAssociations, adminObject, assocDataType) == null)
                {
                    // Here the existing association takes precedence over added ones. Example:
                    // existing A, added B, nothing removed gives A. If A is also in the removed
                    // list, B is returned.
                    selectedAssoc = AssociationHelper.GetFirstAssociation<BaseAdminAssociationInfo>(adminObject, assocDataType);
                }
            }

            // Also reached on update when no existing association of this type was found. Null is
            // returned if the added list has none either.
            if (selectedAssoc == null)
            {
                // The previous association has not be found : let's check if an association of this type have been newly added
                selectedAssoc = AssociationHelper.GetFirstAssociation<BaseAdminAssociationInfo>(addedAssociations, adminObject, assocDataType);
            }

            return selectedAssoc;
        }

        /// <summary>
        /// Get the NetsportId of the first added association of an optional and unique type
        /// Used for update/insert
        /// </summary>
        /// <param name="adminObject">The object that we want to get the NetsportId</param>
        /// <param name="assocDataType">The datatype of the association</param>
        /// <param name="addedAssociations">The list of added associations</param>
        /// <param name="removedAssociations">The list of removed associations</param>
        /// <returns>The NetsportId of the first added association of this type, or -1 if none is found</returns>
        public static int GetOptionalUniqueAssociationId(IAdminAssociable adminObject, AdminDataType assocDataType, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations)
        {
            // The change flag is not needed by this overload and is discarded.
            bool updateAssociation;
            IBaseAdminAssociationInfo selectedAssoc = GetOptionalUniqueAssociation(adminObject, assocDataType, addedAssociations, removedAssociations, out updateAssociation);
            if (selectedAssoc != null)
            {
                return selectedAssoc.Entity.NetsportId;
            }

            return -1;
        }

        /// <summary>
        /// Get the NetsportId of the first added association of an optional and unique type
        /// Used for update/insert
        /// </summary>
        /// <param name="adminObject">The object that we want to get the NetsportId</param>
        /// <param name="assocDataType">The datatype of the association</param>
        /// <param name="addedAssociations">The list of added associations</param>
        /// <param name="removedAssociations">The list of removed associations</param>
        /// <param name="updateAssociation">true if an association of this type has been added or removed</param>
        /// <returns>The NetsportId of the first added association of this type, or -1 if none is found</returns>
        public static int GetOptionalUniqueAssociationId(IAdminAssociable adminObject, AdminDataType assocDataType, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, out bool updateAssociation)
        {
            IBaseAdminAssociationInfo selectedAssoc = GetOptionalUniqueAssociation(adminObject, assocDataType, addedAssociations, removedAssociations, out updateAssociation);
            if (selectedAssoc != null)
            {
                return selectedAssoc.Entity.NetsportId;
            }

            return -1;
        }

        /// <summary>
        /// Get the first added association of an optional and unique type
        /// Used for update/insert
        /// </summary>
        /// <param name="adminObject">The object that we want to get the NetsportId</param>
        /// <param name="assocDataType">The datatype of the association</param>
        /// <param name="addedAssociations">The list of added associations</param>
        /// <param name="removedAssociations">The list of removed associations</param>
        /// <param name="updateAssociation">true if an association of this type has been added or removed</param>
        /// <returns>The first association of this type in the added list</returns>
        public static IBaseAdminAssociationInfo GetOptionalUniqueAssociation(IAdminAssociable adminObject, AdminDataType assocDataType, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, out bool updateAssociation)
        {
            // There are three outcomes. An added association gives (assoc, true). Only a removal
            // gives (null, true), which lets a caller clear the link. Neither gives (null, false),
            // which leaves it untouched.
            updateAssociation = false;

            // Unlike the mandatory variant, the entity's existing associations are never
            // consulted, only the added list.
            BaseAdminAssociationInfo selectedAssoc = AssociationHelper.GetFirstAssociation<BaseAdminAssociationInfo>(addedAssociations, adminObject, assocDataType);
            if (selectedAssoc != null)
            {
                updateAssociation = true;
            }
            else if (AssociationHelper.GetFirstAssociation<BaseAdminAssociationInfo>(removedAssociations, adminObject, assocDataType) != null)
            {
                updateAssociation = true;
            }

            return selectedAssoc;
        }

        /// <summary>
        /// Filter associations : compare two list of associations and removes the common entities
        /// </summary>
        /// <param name="addedAssociations">The list of added associations</param>
        /// <param name="removedAssociations">The list of removed associations</param>
        public static void FilterAssociations(ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations)
        {
            // With nothing in either list there is nothing in common, and both lists are left as
            // they are.
            if (addedAssociations == null || removedAssociations == null || addedAssociations.Count == 0 || removedAssociations.Count == 0)
            {
                return;
            }

            // Matches are collected first and removed afterwards, because removing from a List
            // while enumerating it throws InvalidOperationException.
            List<IBaseAdminAssociationInfo> commonAssociations = new List<IBaseAdminAssociationInfo>();
            foreach (IBaseAdminAssociationInfo removedAssoc in removedAssociations)
            {
                foreach (IBaseAdminAssociationInfo addedAssoc in addedAssociations)
                {
                    // Matching relies on the associations' Equals. A removed item equal to two
                    // added items is collected twice. Example: removed [X], added [X, X] leaves
                    // both lists empty.
                    if (removedAssoc.Equals(addedAssoc))
                    {
                        commonAssociations.Add(removedAssoc);
                    }
                }
            }

            // associations common to the two lists are removed 
            foreach (IBaseAdminAssociationInfo commonAssoc in commonAssociations)
            {
                // The lists are changed in place. List.Remove drops only the first equal item and
                // returns false once none is left.
                removedAssociations.Remove(commonAssoc);
                addedAssociations.Remove(commonAssoc);
            }
        }

        /// <summary>
        /// Returns a new array holding the references whose type can be linked to dataTypeFilter.
        /// With AdminDataType.All every reference is kept. A null collection gives an empty array.
        /// </summary>
        public static IAdminReference[] FilterImpossibleAssociations(ICollection<IAdminReference> associations, AdminDataType dataTypeFilter)
        {
            List<IAdminReference> finalAssociations = new List<IAdminReference>();
            if (associations != null)
            {
                foreach (IAdminReference reference in associations)
                {
                    if (IsAssociationPossible(reference.DataType, dataTypeFilter))
                    {
                        finalAssociations.Add(reference);
                    }
                }
            }

            return finalAssociations.ToArray();
        }

        /// <summary>
        /// The check is symmetric: a link is possible if either type lists the other as authorized.
        /// All matches everything.
        /// </summary>
        public static bool IsAssociationPossible(AdminDataType dataType1, AdminDataType dataType2)
        {
            if (dataType1 == AdminDataType.All || dataType2 == AdminDataType.All)
            {
                return true;
            }
            else
            {
                // A type with no authorized list can still be linked through the other type's
                // list.
                return GetSpecificAuthorizedAssociation(dataType1, dataType2) != null || GetSpecificAuthorizedAssociation(dataType2, dataType1) != null;
            }
        }

        /// <summary>
        /// Maps each data type to the static authorized list of its entity class. A new data type
        /// needs a case here, or it is treated as having no associations.
        /// </summary>
        public static AuthorizedAssociation[] GetAuthorizedAssociations(AdminDataType dataType)
        {
            AuthorizedAssociation[] associations;

            switch (dataType)
            {
                case AdminDataType.Sport:
                    associations = AdminSportEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Player:
                    associations = AdminPlayerEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Team:
                    associations = AdminTeamEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Event:
                    associations = AdminEventEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Match:
                    associations = AdminMatchEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Venue:
                    associations = AdminVenueEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Round:
                    associations = AdminRoundEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Group:
                    associations = AdminGroupEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Country:
                    associations = AdminCountryEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Agency:
                    associations = AdminAgencyEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Competition:
                    associations = AdminCompetitionEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Gender:
                    associations = AdminGenderEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Story:
                    associations = AdminStoryEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Discipline:
                    associations = AdminDisciplineEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Video:
                    associations = AdminVideoEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Picture:
                    associations = AdminPictureEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Topic:
                    associations = AdminTopicEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Family:
                    associations = AdminFamilyEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Season:
                    associations = AdminSeasonEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Slideshow:
                    associations = AdminSlideshowEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.QuickPoll:
                    associations = AdminQuickPollEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Label:
                    associations = AdminLabelEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.User:
                    associations = AdminUserEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.VodGroup:
                    associations = AdminVodGroupEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.LiveCoverageGroup:
                    associations = AdminLiveCoverageGroupEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.RecurringEvent:
                    associations = AdminRecurringEventEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Standing:
                    associations = AdminStandingEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.City:
                    associations = AdminCityEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.List:
                    associations = AdminListEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Ply_Family:
                    associations = AdminPlayerFamilyEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Ply_Product:
                    associations = AdminPlayerProductEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Ply_Stream:
                    associations = AdminPlayerStreamEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Ply_Country:
                    associations = AdminPlayerCountryEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Ply_Offer:
                    associations = AdminPlayerOfferEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Ply_VideoPremiumGroup:
                    associations = AdminPlayerVideoPremiumGroupEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Ply_PrdGroup:
                    associations = AdminPlayerProductGroupEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.LiveIcon:
                    associations = AdminLiveIconEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Animation:
                    associations = AdminAnimationEntity.EntityAuthorizedAssociations;
                    break;
                case AdminDataType.Channel:
                    associations = AdminChannelEntity.EntityAuthorizedAssociations;
                    break;
                default:
                    // Null for All and any unlisted type. The lookups above treat it as "no
                    // authorized association".
                    associations = null;
                    break;
            }

            return associations;
        }

        #endregion
    }
}
