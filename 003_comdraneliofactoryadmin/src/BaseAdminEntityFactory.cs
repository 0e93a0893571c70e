using System;
using System.Collections.Generic;
using com.dranelio.business.admin;
using System.Data;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
	//================================================================================================================//
	// CLASS BaseAdminEntityFactory
	//================================================================================================================//
	public abstract class BaseAdminEntityFactory
	{
		protected class AdminLocalizedName
		{
			public AdminLanguage Language { get; set; }
			public string Name { get; set; }
			public bool IsTranslated { get; set; }
		}
		protected class AdminLocalizedKeyword
		{
			public AdminLanguage Language { get; set; }
			public string Name { get; set; }
			public bool IsAutomatic { get; set; }
			
			public override bool Equals(object obj)
			{
				var keyw = obj as AdminLocalizedKeyword;
				if (keyw == null) return false;
				// Two keywords match on language and name alone; IsAutomatic is ignored, so an
				// automatic and a manual keyword with the same text count as duplicates.
				return (Language == keyw.Language && Name == keyw.Name);
			}

			public override int GetHashCode()
			{
				// Assumes Name is never null; a null Name makes this throw, so keywords must be
				// given a name before they are hashed or used as dictionary keys.
				return Language.GetHashCode() ^ Name.GetHashCode();
			}
		}

		/// <summary>
		/// Build association from DataRow and Language
		/// </summary>
		/// <param name="entityNetsportId"></param>
		/// <param name="row"></param>
		/// <param name="language"></param>
		/// <returns></returns>
		public IBaseAdminAssociationInfo BuildAssociationFromDataRow(int entityNetsportId, DataRow row, AdminLanguage language)
		{
			// Row columns are cast directly; a DBNull in any of them throws InvalidCastException.
			var linkedEntity = new AdminEntityLocalized((AdminDataType)row["TYP_ID2"], language)
			{
				LocalizedName = (string)row["ELN_LOCALIZED_NAME"],
				NetsportId = (int)row["NETSPORT_ID2"]
			};
			// The data provider comes from the row, not from the linked entity.
			return BuildComplexAdminAssociationInfo(entityNetsportId, linkedEntity, (AdminDataProvider)row["PVD_ID"]);
		}

		/// <summary>
		/// Build a complex association from an entity (E.g: fo a DrawEntry : Entity, Percentage, Order, ParticipantStatus)
		/// </summary>
		/// <param name="linkedEntity"></param>
		/// <param name="entityNetsportId"></param>
		/// <param name="dataProvider"></param>
		/// <returns></returns>
		protected virtual IBaseAdminAssociationInfo BuildComplexAdminAssociationInfo(int entityNetsportId, AdminEntityLocalized linkedEntity, AdminDataProvider dataProvider)
		{
			return new BaseAdminAssociationInfo(linkedEntity, dataProvider);
		}

		/// <summary>
		/// Check the association to add against the sport associations:
		/// returns null if one of the sport associations is already a sport of the added entity
		/// (for a team, the sports of its only player), otherwise the first sport association.
		/// </summary>
		/// <param name="associations"></param>
		/// <param name="associationToAdd"></param>
		/// <returns></returns>
		public virtual IBaseAdminAssociationInfo CheckAssociationConsistency(List<IBaseAdminAssociationInfo> associations, IBaseAdminAssociationInfo associationToAdd)
		{
			IBaseAdminAssociationInfo checkedAssoc = null;

			// Null here means there are no sport links to check against, and the method returns
			// null.
			IEnumerable<IBaseAdminAssociationInfo> sportAssocs = associations.ExtractAssociations(new[] { AdminDataType.Sport });
			if (sportAssocs != null)
			{
				IAdminReference[] references = null;
				// TEAM Special case: the sports are taken from the only player having this team
				if (associationToAdd.Entity.DataType == AdminDataType.Team)
				{
					IAdminReference[] playerHavingTeam = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(associationToAdd.Entity.DataType, associationToAdd.Entity.NetsportId, AdminDataType.Player);
					// With zero players or more than one player on the team, references stays null
					// and the check returns null, so the link is accepted.
					if (playerHavingTeam.Length == 1)
					{
						references = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Player, playerHavingTeam[0].NetsportId, AdminDataType.Sport);
					}
				}
				else
				{
					references = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(associationToAdd.Entity.DataType, associationToAdd.Entity.NetsportId, AdminDataType.Sport);
				}

				// When the added entity has no sports, nothing is compared and null is returned,
				// so an entity with no sport never blocks the link.
				if (references != null && references.Length > 0)
				{
					var referenceIds = new int[references.Length];
					for (int i = 0; i < references.Length; i++)
					{
						referenceIds[i] = references[i].NetsportId;
					}

					// loop all sport associations and check their consistency
					foreach (IBaseAdminAssociationInfo currentAssoc in sportAssocs)
					{
						// A match means the added entity already belongs to one of the linked
						// sports, so the link is consistent and no association is reported.
						if (Array.IndexOf(referenceIds, currentAssoc.Entity.NetsportId) >= 0)
						{
							return null;
						}

						// Only the first sport association is kept; it is returned when none of
						// the linked sports matches the added entity's sports.
						if (checkedAssoc == null)
						{
							checkedAssoc = currentAssoc;
						}
					}
				}
			}
			return checkedAssoc;
		}
	}
}
