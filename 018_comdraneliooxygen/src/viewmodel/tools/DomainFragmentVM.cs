using System.Windows.Input;
using com.dranelio.oxygen.admin;
using GalaSoft.MvvmLight.Command;

namespace com.dranelio.oxygen.viewmodel.tools
{
	/// <summary>
	/// One row per domain: when the row is not forced it displays "Auto", and only forced rows are
	/// editable.
	/// </summary>
	public class DomainFragmentVM : BaseOxygenViewModel
	{
		#region Items MVVM

		bool _isValueForced;

		/// <summary>
		/// Gets or sets the IsValueForced property.
		/// Changes to that property's value raise the PropertyChanged event.
		/// </summary>
		public bool IsValueForced
		{
			get { return _isValueForced; }

			set
			{
				if( _isValueForced == value )
				{
					return;
				}

				_isValueForced = value;

				// Update bindings, no broadcast
				RaisePropertyChanged( "IsValueForced" );
				RaisePropertyChanged( "IsDefaultValue" );
				RaisePropertyChanged( "Value" );
				// The read-only state always follows the forced flag; turning forcing on makes the
				// text editable.
				IsReadOnly = !_isValueForced;
			}
		}

		string _value;

		/// <summary>
		/// Gets or sets the Value property.
		/// Changes to that property's value raise the PropertyChanged event.
		/// </summary>
		public string Value
		{
			get
			{
				// The stored value is kept while the row is not forced, so forcing it again brings
				// the earlier text back instead of "Auto".
				if( !IsValueForced )
					return "Auto";

				return _value;

			}

			set
			{
				if( _value == value )
				{
					return;
				}

				_value = value;
				RaisePropertyChanged( "Value" );
			}
		}

		public bool IsDefaultValue
		{
			get
			{
				return !IsValueForced;
			}
		}

		public string DomainName
		{
			get
			{
				return Domain.Name;
			}
		}
		public string Name
		{
			get;
			set;
		}
		public int Id
		{
			get;
			set;
		}

		public OxygenAdminDomain Domain
		{
			get;
			set;
		}
		public ICommand EditTextBoxCommand
		{
			get;
			set;
		}
		public ICommand SetDefaultValueCommand
		{
			get;
			set;
		}
		public const string IsEnabledPropertyName = "IsEnabled";

		private bool _isEnabled = true;

		/// <summary>
		/// Sets and gets the IsEnabled property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}

			set
			{
				if( _isEnabled == value )
				{
					return;
				}

				_isEnabled = value;

				// Update bindings, no broadcast
				RaisePropertyChanged( IsEnabledPropertyName );
			}
		}

		/// <summary>
		/// The <see cref="IsReadOnly" /> property's name.
		/// </summary>
		public const string IsReadOnlyPropertyName = "IsReadOnly";
		private bool _isReadOnly;

		/// <summary>
		/// Gets or sets the IsReadOnly property.
		/// Changes to that property's value raise the PropertyChanged event.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return _isReadOnly;
			}

			set
			{
				if( _isReadOnly == value )
				{
					return;
				}

				_isReadOnly = value;

				// Update bindings, no broadcast
				RaisePropertyChanged( IsReadOnlyPropertyName );
			}
		}

		#endregion
		#region Builder
		public DomainFragmentVM( OxygenAdminDomain domain, string fixedvalue )
		{
			Domain = domain;
			// This constructor marks the value as forced before it is assigned, so the value is
			// shown and editable at once.
			IsValueForced = true;
			IsReadOnly = false;
			Value = fixedvalue;
			EditTextBoxCommand = new RelayCommand( Editproperty, CanEditProperty );
			SetDefaultValueCommand = new RelayCommand( SetDefaultValue );
		}
		public DomainFragmentVM( OxygenAdminDomain domain, string defaultvalue, bool isvalueForced )
		{
			Domain = domain;
			IsValueForced = isvalueForced;
			IsReadOnly = !isvalueForced;
			// A non-forced row still stores the default name; the getter hides it as "Auto" until
			// the row is forced.
			Value = defaultvalue;
			EditTextBoxCommand = new RelayCommand( Editproperty, CanEditProperty );
			SetDefaultValueCommand = new RelayCommand( SetDefaultValue );

		}
		#endregion
		#region Public Method

		private void Editproperty( )
		{
			IsValueForced = true;
		}

		private bool CanEditProperty( )
		{
			// Editing is available only while the row is enabled; clicking a row to edit it turns
			// forcing on.
			return IsEnabled;
		}

		private void SetDefaultValue( )
		{
			IsValueForced = false;
		}

		#endregion Public Method
	}


}
