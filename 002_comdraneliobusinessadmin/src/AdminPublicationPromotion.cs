using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Contains informations about AdminPublicationPromotion.
	/// </summary>
	[DataContract]
	public class AdminPublicationPromotion : BaseAdminPropertyChanged, IAdminMovableListItem, IComparable, IComparable<AdminPublicationPromotion>
	{
		/// <summary>
		/// PropertyChangedEventArgs related to Partner <see cref="PropertyChangedEventArgs"/>.
		/// </summary>
		private static readonly PropertyChangedEventArgs _partnerPropertyChangedEventArgs =
			new PropertyChangedEventArgs("Partner");

		/// <summary>
		/// Private member corresponding to AdminPromotionPartner <see cref="AdminPromotionPartner"/>.
		/// </summary>
		private AdminPromotionPartner _partner;

		/// <summary>
		/// PropertyChangedEventArgs related to Language <see cref="PropertyChangedEventArgs"/>.
		/// </summary>
		private static readonly PropertyChangedEventArgs _languagePropertyChangedEventArgs =
			new PropertyChangedEventArgs("Language");

		/// <summary>
		/// Private member corresponding to AdminLanguage <see cref="AdminLanguage"/>.
		/// </summary>
		private AdminLanguage _language;

		/// <summary>
		/// PropertyChangedEventArgs related to Container <see cref="PropertyChangedEventArgs"/>.
		/// </summary>
		private static readonly PropertyChangedEventArgs _containerPropertyChangedEventArgs =
			new PropertyChangedEventArgs("Container");

		/// <summary>
		/// Private member corresponding to AdminPromotionContainer <see cref="AdminPromotionContainer"/>.
		/// </summary>
		private AdminPromotionContainer _container;

		/// <summary>
		/// PropertyChangedEventArgs related to NetsportId <see cref="PropertyChangedEventArgs"/>.
		/// </summary>
		private static readonly PropertyChangedEventArgs _netsportIdPropertyChangedEventArgs =
			new PropertyChangedEventArgs("NetsportId");

		/// <summary>
		/// Private member corresponding to NetsportId <see cref="NetsportId"/>.
		/// </summary>
		private int _netsportId;

		/// <summary>
		/// PropertyChangedEventArgs related to Name <see cref="PropertyChangedEventArgs"/>.
		/// </summary>
		private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs =
			new PropertyChangedEventArgs("Name");

		/// <summary>
		/// Private member corresponding to Name <see cref="Name"/>.
		/// </summary>
		private string _name;

		/// <summary>
		/// PropertyChangedEventArgs related to Order <see cref="PropertyChangedEventArgs"/>.
		/// </summary>
		private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs =
			new PropertyChangedEventArgs("Order");

		/// <summary>
		/// Private member corresponding to Order <see cref="Order"/>.
		/// </summary>
		private int _order;

		/// <summary>
		/// Gets or sets a the Partner.
		/// </summary>
		[DataMember]
		public AdminPromotionPartner Partner
		{
			get { return _partner; }

			set
			{
				// Partner is compared by reference here, not with its Equals override. Assigning
				// an equal but distinct partner still raises the event.
				if (_partner != value)
				{
					_partner = value;
					RaisePropertyChanged(_partnerPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a the Language.
		/// </summary>
		[DataMember]
		public AdminLanguage Language
		{
			get { return _language; }

			set
			{
				if (_language != value)
				{
					_language = value;
					RaisePropertyChanged(_languagePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a the Container.
		/// </summary>
		[DataMember]
		public AdminPromotionContainer Container
		{
			get { return _container; }

			set
			{
				if (_container != value)
				{
					_container = value;
					RaisePropertyChanged(_containerPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a the NetsportId.
		/// </summary>
		[DataMember]
		public int NetsportId
		{
			get { return _netsportId; }

			set
			{
				if (_netsportId != value)
				{
					_netsportId = value;
					RaisePropertyChanged(_netsportIdPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a the Name.
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return _name; }

			set
			{
				if (_name != value)
				{
					_name = value;
					RaisePropertyChanged(_namePropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a the Order.
		/// </summary>
		[DataMember]
		public int Order
		{
			get { return _order; }

			set
			{
				if (_order != value)
				{
					_order = value;
					RaisePropertyChanged(_orderPropertyChangedEventArgs);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance has been modified.
		/// </summary>
		public bool IsModified { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="AdminPublicationPromotion"/> class.
		/// </summary>
		public AdminPublicationPromotion()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AdminPublicationPromotion"/> class.
		/// </summary>
		/// <param name="order">The order.</param>
		public AdminPublicationPromotion(int order)
		{
			Order = order;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AdminPublicationPromotion"/> class as a copy of another one.
		/// </summary>
		/// <param name="item">The item to copy.</param>
		public AdminPublicationPromotion(AdminPublicationPromotion item)
		{
			// The copy shares the Partner and Container references with the source. Only the value
			// fields are duplicated. Copying through the setters raises a change event for each
			// non-default value.
			Partner = item.Partner;
			Language = item.Language;
			Container = item.Container;
			NetsportId = item.NetsportId;
			Name = item.Name;
			Order = item.Order;
			// IsModified is copied as-is, so a copy of a modified item also counts as modified.
			IsModified = item.IsModified;
		}

		/// <summary>
		/// Compares this instance with another object.
		/// </summary>
		/// <param name="obj">The object to compare with.</param>
		/// <returns>The comparison result of the orders.</returns>
		public int CompareTo(object obj)
		{
			// Null and foreign types throw rather than sorting first or last, so mixed or
			// null-containing lists cannot be sorted.
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			var promotion = obj as AdminPublicationPromotion;
			if (promotion == null)
			{
				throw new ArgumentException(string.Format("Trying to Compare an AdminPublicationPromotion with an instance of type {0}. Whiwh is not supported.", obj.GetType()));
			}

			return CompareTo(promotion);
		}

		/// <summary>
		/// Compares this instance with another promotion of the same partner.
		/// </summary>
		/// <param name="other">The promotion to compare with.</param>
		/// <returns>The comparison result of the orders.</returns>
		public int CompareTo(AdminPublicationPromotion other)
		{
			// Ordering only has meaning within one partner. The partners must match on code and
			// language, otherwise the comparison throws. This makes sorting a list that mixes
			// partners fail. A null Partner on this instance throws a NullReferenceException.
			if (!Partner.Equals(other.Partner))
			{
				throw new ArgumentException("Trying to Compare an AdminPublicationPromotion with another AdminPublicationPromotion which has has another Partner.");
			}

			// Inside one partner, promotions sort by Order ascending. Equal orders compare as
			// equal.
			return Order.CompareTo(other.Order);
		}
	}
}
