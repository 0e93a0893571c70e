/*
 * Static checks over lists of profile rights. Two rights are equal when both their feature id and
 * their RightsNum match, while two features match by FeatureId alone. Contains and Delete build on
 * AreEquals, and each stops at the first match.
 */
using System.Collections.Generic;
using com.dranelio.business.admin;
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.helper
{
	public class RightHelper
	{
		/// <summary>
		/// True when any right on the same FeatureId holds every bit of action. For example, action
		/// Create|Update checked against a RightsNum of Create gives false. A null feature gives
		/// false, and an action of zero matches any right on that feature.
		/// </summary>
		public static bool CanActionOnFeature(ProfileAction action, OxygenAdminFeature feature, IList<OxygenProfileRight> rights)
		{
			bool can = false;

			if (feature != null)
			{
				for (int i = 0; i < rights.Count; i++)
				{
					OxygenProfileRight r = rights[i];
					if (r.Feature.FeatureId == feature.FeatureId && (r.RightsNum & action) == action)
					{
						can = true;
						break;
					}
				}
			}

			return can;
		}

		public static bool Contains(IList<OxygenProfileRight> collection, OxygenProfileRight searchItem)
		{
			bool isContained = false;
			if (collection.Count > 0)
			{
				foreach (OxygenProfileRight item in collection)
				{
					isContained = AreEquals(item, searchItem);
					if (isContained)
					{
						break;
					}
				}
			}
			return isContained;
		}

		public static bool Contains(IList<OxygenAdminFeature> collection, OxygenAdminFeature searchItem)
		{
			bool isContained = false;
			if (collection.Count > 0)
			{
				foreach (OxygenAdminFeature item in collection)
				{
					isContained = (item.FeatureId == searchItem.FeatureId);
					if (isContained)
					{
						break;
					}
				}
			}
			return isContained;
		}

		public static bool AreEquals(OxygenProfileRight item1, OxygenProfileRight item2)
		{
			bool isSameFeature = false;
			bool isEqual = false;

			if (item1.Feature.FeatureId == item2.Feature.FeatureId)
			{
				isSameFeature = true;
			}

			if (item1.RightsNum == item2.RightsNum)
			{
				isEqual = true;
			}

			return (isSameFeature && isEqual);
		}

		public static void Delete(IList<OxygenProfileRight> collection, OxygenProfileRight searchItem)
		{
			if (collection.Count > 0)
			{
				for (int i = 0; i < collection.Count; i++)
				{
					if (AreEquals(collection[i], searchItem))
					{
						// Only the first equal entry is removed; later duplicates stay in the
						// list.
						collection.RemoveAt(i);
						break;
					}
				}
			}
		}
	}
}
