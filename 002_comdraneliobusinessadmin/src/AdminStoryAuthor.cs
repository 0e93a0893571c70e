/*
 * Represents one author of a story, built from a contactable user, with a role and a display
 * position, and sortable by that position. The constructor gives the language and a modification
 * record made from the user to the base class, then copies the user's internal name and NetsportId
 * before setting AuthorType and Order. Comparison uses Order alone, so two authors with equal
 * Order compare as 0 whatever their name or role.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Represent the data we need to manipulate and display
	/// in an user interface in order to show a story "Author".
	/// </summary>
	[DataContract]
	public class AdminStoryAuthor : AdminUserSearchable, IComparable<AdminStoryAuthor>, IAdminMovableListItem, IComparable
	{
		#region Constructors

		public AdminStoryAuthor(AdminUserContactable user, StoryAuthorType authorType, int order, AdminLanguage language)
			: base(language, new AdminUserDate(user))
		{
			LocalizedName = user.InternalName;
			NetsportId = user.NetsportId;
			AuthorType = authorType;
			Order = order;
		}

		#endregion

		#region Properties

		[DataMember]
		public StoryAuthorType AuthorType
		{
			get
			{
				return _authorType;
			}

			set
			{
				if (_authorType != value)
				{
					_authorType = value;
					RaisePropertyChanged(_authorTypePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Return a value indicating, what display order is applied
		/// for the current story author.
		/// </summary>
		[DataMember]
		public int Order
		{
			get
			{
				return _order;
			}

			set
			{
				if (_order != value)
				{
					_order = value;
					RaisePropertyChanged(_orderPropertyChangedEventArgs);
				}
			}
		}

		#endregion

		#region IComparable

		/// <summary>
		/// A null argument throws ArgumentNullException, and a non-author throws ArgumentException
		/// naming its type; otherwise the typed overload decides.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			AdminStoryAuthor other = obj as AdminStoryAuthor;

			if (other != null)
			{
				return CompareTo(other);
			}
			else
			{
				throw new ArgumentException(String.Format("Trying to Compare an AdminStoryAuthor with an instance of type {0}. Which is not supported.", obj.GetType()));
			}
		}

		/// <summary>
		/// Ascending by Order: Order 1 against Order 3 gives a negative result, so sorting puts the
		/// first author ahead. A null other throws NullReferenceException here rather than
		/// ArgumentNullException.
		/// </summary>
		public int CompareTo(AdminStoryAuthor other)
		{
			return Order.CompareTo(other.Order);
		}

		#endregion

		#region Fields

		private static readonly PropertyChangedEventArgs _authorTypePropertyChangedEventArgs = new PropertyChangedEventArgs(@"AuthorType");
		private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs(@"Order");

		private StoryAuthorType _authorType;
		private int _order;

		#endregion

		#region IAdminMovableListItem Members

		/// <summary>
		/// Plain auto-property: unlike AuthorType and Order, changing it raises no property change
		/// event.
		/// </summary>
		public bool IsModified
		{
			get;
			set;
		}

		#endregion
	}
}
