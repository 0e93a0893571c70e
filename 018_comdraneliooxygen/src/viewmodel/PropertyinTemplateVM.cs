using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.viewmodel
{

    /// <summary>
    /// ViewModel for a propertyDefinition which is to be applied to the template 
    /// </summary>
    /// <remarks>
    /// A propertyDefinition can be use in many templates as its edition is only for the propertydefination label
    /// That's why we create another class to link the property definition to the current template
    /// </remarks>
    public class PropertyinTemplateVM : BaseOxygenViewModel
    {

        /// <summary>
        /// do we keep the property definition in this template, or not
        /// </summary>
        private bool _isUsed = true;
       

        /// <summary>
        /// Did the use decided to use a default value for this property ?
        /// </summary>
        private bool _isValueForced = false;

        /// <summary>
        /// User property value when the value is forced in template
        /// </summary>
        private string _value = null;



        /// <summary>
        /// Distant Property value
        /// </summary>
        private string _autoValue;


        /// <summary>
        /// Forcing a value changes IsReadOnly, IsDefaultValue and what Value returns, so all of
        /// their bindings are notified.
        /// </summary>
        public bool IsValueForced 
        { 
            get
            {
                return _isValueForced;
            }
            set
            {
                if (_isValueForced == value)
                {
                    return;
                }

               _isValueForced = value;
               RaisePropertyChanged("IsValueForced");
               RaisePropertyChanged("IsDefaultValue");
               RaisePropertyChanged("IsReadOnly");
               RaisePropertyChanged("Value");

            }
        }


        /// <summary>
        /// Is this property tuned as read-only 
        /// </summary>
        /// 
        public bool IsReadOnly
        {
            get
            {
                return !_isValueForced;
            }
        }


        /// <summary>
        /// The property value : either an user assigned value or a undefined value 
        /// </summary>
        public string Value 
        {
            get
            {
                if( !IsValueForced)
                {
                    // "Auto" is only what gets displayed. The stored _value is kept, so forcing
                    // the value again brings back the earlier text.
                    return "Auto";
                }
                else
                {
                    return _value;
                }
            }
            set
            {
                if (_value == value)
                {
                    return;
                }

                _value = value;

                RaisePropertyChanged("Value");
            }
        }

        /// <summary>
        /// is the default value of the property accepted in the template 
        /// </summary>
        public bool IsDefaultValue
        {
            get
            {
                return !IsValueForced;
            }
          
        }

        /// <summary>
        /// Should this table be used in this template ?
        /// </summary>
        public bool IsUsed
        {
            get
            {
                return _isUsed;
            }

            set
            {
                if (_isUsed == value)
                {
                    return;
                }

                _isUsed = value;
                RaisePropertyChanged("IsUsed");
            }
        }

        public string Name { get; set; }

        /// <summary>
        /// Oxygen UniqueID 
        /// </summary>
        public int Id { get; set; }

        

        public string AutoValue
        {
            get
            {
                return _autoValue;
            }
            private set
            {
                if (_autoValue != value)
                {
                    _autoValue = value;
                    // The second argument is passed through to RaisePropertyChanged unchanged.
                    RaisePropertyChanged("AutoValue", true);
                    RaisePropertyChanged("IsAutoValueVisible", true);
                }
            }
        }

        public Visibility IsAutoValueVisible
        {
            get
            {
                // The automatic value is hidden only when it is null. An empty string is still
                // shown.
                return AutoValue == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        /// <summary>
        /// Is value textbox enabled 
        /// </summary>
        private bool _isEnabledTextbox = false;
        public const string IsEnabledTextboxPropertyName = "IsEnabledTextbox";
        public bool IsEnabledTextbox
        {
            get
            {
                return _isEnabledTextbox;
            }

            set
            {
                if (_isEnabledTextbox == value)
                {
                    return;
                }

                _isEnabledTextbox = value;
                RaisePropertyChanged(IsEnabledTextboxPropertyName);
            }
        }

        /// <summary>
        /// Value editing is allowed
        /// </summary>
        public ICommand EditTextBoxCommand { get; set; }

        public ICommand SetDefaultValueCommand { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="propDef"></param>
        public PropertyinTemplateVM(OxygenAdminPropertyDefinition propDef, bool isValueFixed, string fixedvalue,  bool enabled)
        {
            Name = propDef.Name;
            Id = propDef.Id;

            if(isValueFixed)
            {
                // IsValueForced is set before Value, so the forced value is stored while the row
                // already reports it as forced.
                IsValueForced = true;
                Value= fixedvalue;
            }

            IsEnabled = enabled;
            IsEnabledTextbox = enabled&isValueFixed;

            EditTextBoxCommand = new RelayCommand(Editproperty, CanEditProperty);
            SetDefaultValueCommand = new RelayCommand(SetDefaultValue);
        }

        private void Editproperty()
        {

            IsValueForced = true;
            IsEnabledTextbox = true;
        }

        /// <summary>
        /// Only an enabled row that is still on its automatic value can switch to editing.
        /// </summary>
        private bool CanEditProperty()
        {
            return IsEnabled && !IsValueForced;
        }

        private void EditDualproperty()
        {
            IsValueForced = true;
        }

        private void SetDefaultValue()
        {
            // The textbox is not turned off here, so IsEnabledTextbox can stay true after a row
            // returns to its automatic value.
            IsValueForced = false;
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                if (_isEnabled == value)
                {
                    return;
                }

                _isEnabled = value;
                RaisePropertyChanged(IsEnabledPropertyName);
            }
        }
        public const string IsEnabledPropertyName = "IsEnabled";
        private bool _isEnabled = true;



        #region Methode

        /// <summary>
        /// Set the auto value from the provided values, looked up by the property id.
        /// </summary>
        /// <param name="values">Values by property id</param>
        public void FillAutoValue(Dictionary<int,string> values)
        {
            // A property with no entry in values goes back to null, which hides the automatic
            // value.
            string autoValue = null;
            if(values.TryGetValue(Id, out autoValue))
            {
                AutoValue = autoValue;
            }
            else
            {
                AutoValue = null;
            }
        }
        #endregion
    }
}
