using System;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Contains informations about promotion partner.
	/// </summary>
	[DataContract]
	public class AdminPromotionPartner
	{
		/// <summary>
		/// Gets or sets the admin partner.
		/// </summary>
		[DataMember]
		private AdminPartner _adminPartner;

		/// <summary>
		/// Gets or sets the language.
		/// </summary>
		[DataMember]
		private AdminLanguage _language;

		/// <summary>
		/// Initializes a new instance of the <see cref="AdminPromotionPartner"/> class.
		/// </summary>
		/// <param name="adminPartner">The admin partner.</param>
		/// <param name="language">The language.</param>
		public AdminPromotionPartner(
			AdminPartner adminPartner,
			AdminLanguage language
			)
		{
			// The constructor stores the references it is given, so the partner object is shared
			// with the caller.
			_adminPartner = adminPartner;
			_language = language;
		}

		/// <summary>
		/// Gets or sets a the AdminPartner.
		/// </summary>
		public AdminPartner AdminPartner
		{
			get { return _adminPartner; }
			set { _adminPartner = value; }
		}

		/// <summary>
		/// Gets or sets a the Language.
		/// </summary>
		public AdminLanguage Language
		{
			get { return _language; }
			set { _language = value; }
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			var promotionPartner = obj as AdminPromotionPartner;
			// Two partners are equal when their partner codes and languages match. Any other type,
			// or null, is unequal. A null AdminPartner on either side throws instead.
			if (promotionPartner == null || promotionPartner.AdminPartner.Code != this.AdminPartner.Code || promotionPartner.Language != this.Language)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Serves as a hash function for a particular type. <see cref="GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// The hash uses only the code. Equal instances always share a code, so this stays
			// consistent with Equals even though the language is left out.
			return this.AdminPartner.Code.GetHashCode();
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			return String.Format("Partner: '{0}'", this.AdminPartner.Code);
		}
	}
}
