/*
 * Holds the order, start date, end date and modified flag of an association as data-contract
 * members, and reports changes through the base class's RaisePropertyChanged. Each setter notifies
 * only when the value actually differs, reusing one cached event-args object per property.
 * CancelEdit rolls these four values back from the edit copy, and Clone builds a new instance
 * field by field.
 */
namespace com.dranelio.business.admin
{
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;


	using com.dranelio.enums;

	[DataContract]
	public class EventRoundAssociationInfo : BaseAdminAssociationInfo
	{
		#region private members
		/// <summary>
		/// One shared args instance per property, so setters allocate nothing when they raise a
		/// change.
		/// </summary>
		private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");
		private static readonly PropertyChangedEventArgs _startDatePropertyChangedEventArgs = new PropertyChangedEventArgs("StartDate");
		private static readonly PropertyChangedEventArgs _endDatePropertyChangedEventArgs = new PropertyChangedEventArgs("EndDate");
		private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");		
		
		private int _order;
		private DateTime _startDate;
		private DateTime _endDate;
		private bool _isModified;
		
		#endregion		
		
		#region Constructors

		public EventRoundAssociationInfo()
		{
		}

		public EventRoundAssociationInfo(IAdminLocalized entity, AdminDataProvider provider)
			: base (entity, provider)
		{						
		}		
		#endregion
		
		#region public properties
		
		[DataMember]
		public int Order
		{
			get
			{
				return this._order;
			}
			set
			{
				// Assigning the current value raises nothing; for example, setting Order from 3 to
				// 3 leaves listeners unnotified.
				if (this._order != value)
				{
					this._order = value;
					this.RaisePropertyChanged(_orderPropertyChangedEventArgs);
				}
			}
		}

		[DataMember]
		public DateTime StartDate
		{
			get
			{
				return this._startDate;
			}
			set
			{
				if (this._startDate != value)
				{
					this._startDate = value;
					this.RaisePropertyChanged(_startDatePropertyChangedEventArgs);
				}
			}
		}
		
		[DataMember]
		public DateTime EndDate
		{
			get
			{
				return this._endDate;
			}
			set
			{
				if (this._endDate != value)
				{
					this._endDate = value;
					this.RaisePropertyChanged(_endDatePropertyChangedEventArgs);					
				}
			}
		}
		
		[DataMember]
		public bool IsModified
		{
			get
			{
				return this._isModified;
			}
			set
			{
				if (this._isModified != value)
				{
					this._isModified = value;
					this.RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
				}
			}
		}
		
		#endregion
		
		#region override methods
		public override void CancelEdit()
		{
			// If EditCopy is null or of another type, the cast yields null, so no fields are
			// restored and only the base rollback runs.
			EventRoundAssociationInfo bandwidthInfo = this.EditCopy as EventRoundAssociationInfo;
			if (bandwidthInfo != null)
			{
				// Restoring goes through the setters, so each value that differs from the copy
				// raises its own change notification.
				this.StartDate = bandwidthInfo.StartDate;
				this.EndDate = bandwidthInfo.EndDate;
				this.Order = bandwidthInfo.Order;
				this.IsModified = bandwidthInfo.IsModified;
			}
			base.CancelEdit();
		}

		public override IBaseAdminAssociationInfo Clone()
		{
			// Writes the backing fields directly, so the new instance raises no change
			// notifications while being filled.
			return new EventRoundAssociationInfo { _entity = this._entity, _provider = this._provider, _startDate = this._startDate, _endDate = this._endDate, _order = this._order, _isModified = this._isModified };
		}

		#endregion		
	}
}
