/*
 * Derives three lists from the profiles held in Profiles: the features they reference, their
 * distinct rights and the features that may be created. Callers fill Profiles and then call
 * InitializeData. After that, the Can... checks answer by merging all rights held for a feature
 * into one ProfileAction through GetRightByFeature. Lookups by name or data type search Features,
 * so they find nothing until InitializeData has run.
 */
using System.Collections.Generic;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.helper
{
	public class RightManager
	{
		private List<OxygenProfileEntity> _Profiles;
		private List<OxygenProfileRight> _Rights;
		private List<OxygenAdminFeature> _Features;
		private List<OxygenAdminFeature> _CreationFeatures;

		public RightManager()
		{
			_Profiles = new List<OxygenProfileEntity>();
			_Features = new List<OxygenAdminFeature>();
			_CreationFeatures = new List<OxygenAdminFeature>();
			_Rights = new List<OxygenProfileRight>();
		}

		public List<OxygenProfileEntity> Profiles
		{
			get { return _Profiles; }
		}

		public List<OxygenAdminFeature> Features
		{
			get { return _Features; }
		}

		public List<OxygenAdminFeature> CreationFeatures
		{
			get { return _CreationFeatures; }
		}

		public List<OxygenProfileRight> Rights
		{
			get { return _Rights; }
		}

		public const string AdminToolsFeature = "AdminTools";
		public const string PublishDomainFeature = "PublishDomain";

		/// <summary>
		/// ORs together the RightsNum of every right whose feature id matches, so two profiles
		/// granting Create and Update yield Create|Update. A null feature, or a feature with no
		/// matching right, returns the default value.
		/// </summary>
		public ProfileAction GetRightByFeature(OxygenAdminFeature feature)
		{
			var action = default(ProfileAction);

			if (feature != null)
			{
				OxygenProfileRight[] rights = _Rights.Where(r => r.Feature.FeatureId == feature.FeatureId).ToArray();
				if (rights.Length > 0)
				{
					OxygenUser user = OxygenApplication.Current.AppClient.AppUser;
					foreach (OxygenProfileRight right in rights)
					{
						action |= right.RightsNum;
					}

					// ReadOnly survives only when it is the sole flag; alongside other bits
					// it is cleared.
					if (action != ProfileAction.ReadOnly)
						action &= ~ProfileAction.ReadOnly;
				}
			}

			return action;
		}

		public ProfileAction GetRightByAdminDataType(OxygenDataType adt)
		{
			OxygenAdminFeature feature = GetFeatureByAdminDataType(adt);

			return GetRightByFeature(feature);
		}

		public OxygenAdminFeature GetFeatureByName(string name)
		{
			// Matches names case-insensitively with the invariant culture and returns the first
			// such feature, or null if there is none.
			return _Features.FirstOrDefault(f => f.Name.Equals(name, System.StringComparison.InvariantCultureIgnoreCase));
		}

		public bool CanExecuteFeature(OxygenAdminFeature feature)
		{
			// Delegates to GetRightByFeature, so ReadOnly has already been removed whenever other
			// flags are present.
			ProfileAction action = GetRightByFeature(feature);
			// True with all of Create, Update and Delete, or with Execute.
			return (((action & ProfileAction.Create) == ProfileAction.Create) && ((action & ProfileAction.Update) == ProfileAction.Update) && ((action & ProfileAction.Delete) == ProfileAction.Delete)) || (((action & ProfileAction.Execute) == ProfileAction.Execute));
		}

		public bool CanCreateFeature(OxygenAdminFeature feature)
		{
			return ((GetRightByFeature(feature) & ProfileAction.Create) == ProfileAction.Create);
		}

		public bool CanPublishFeature(OxygenAdminFeature feature)
		{
			return ((GetRightByFeature(feature) & ProfileAction.Publish) == ProfileAction.Publish);
		}

		public bool CanUpdateFeature(OxygenAdminFeature feature)
		{
			return ((GetRightByFeature(feature) & ProfileAction.Update) == ProfileAction.Update);
		}

		public bool CanDeleteFeature(OxygenAdminFeature feature)
		{
			return ((GetRightByFeature(feature) & ProfileAction.Delete) == ProfileAction.Delete);
		}

		public OxygenAdminFeature GetFeatureByAdminDataType(OxygenDataType adT)
		{
			// When no feature has this data type, the value held in _NoneFeature is returned
			// instead.
			OxygenAdminFeature feature = _Features.FirstOrDefault(f => f.DataType != null && (f.DataType == adT));
			if (feature == null)
			{
				feature = _NoneFeature;
			}
			return feature;
		}

		OxygenAdminFeature _NoneFeature;

		private OxygenAdminFeature GetNoneFeature()
		{
			if (_NoneFeature == null)
			{
				_NoneFeature = _Features.First(f => f.Name == "None");
			}
			return _NoneFeature;
		}

		/// <summary>
		/// Adds to the lists without clearing them, so repeated calls only make them grow. Contains
		/// keeps features unique by FeatureId and rights unique by feature id plus RightsNum.
		/// </summary>
		public void InitializeData()
		{
			for (int idx = 0; idx < _Profiles.Count; idx++)
			{
				OxygenProfileEntity profile = _Profiles[idx];
				for (int rIdx = 0; rIdx < profile.Rights.Count; rIdx++)
				{
					OxygenProfileRight right = profile.Rights[rIdx];
					OxygenAdminFeature feature = right.Feature;

					if (!RightHelper.Contains(_Features, feature))
					{
						_Features.Add(feature);
					}

					if (!RightHelper.Contains(_Rights, right))
					{
						_Rights.Add(right);
					}
				}

				// Creation features are rescanned after each profile, because rights added by a
				// later profile can grant Create on a feature already seen. The Contains check
				// keeps each feature in the list only once.
				for (int fIdx = 0; fIdx < _Features.Count; fIdx++)
				{
					OxygenAdminFeature feature = _Features[fIdx];
					if (CanCreateFeature(feature) && !RightHelper.Contains(_CreationFeatures, feature))
					{
						_CreationFeatures.Add(feature);
					}
				}
			}
		}
	}
}
