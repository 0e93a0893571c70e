/*
 * Models one property definition shown on a page, whose value is either forced to a stored text or
 * left automatic. IsValueForced is the central switch: Value, IsReadOnly and IsDefaultValue are
 * computed from it, and its setter announces all of them. EditTextBoxCommand forces the value and
 * enables the textbox, and SetDefaultValueCommand returns the property to automatic. FillAutoValue
 * looks up the automatic value by Id, and whether that value is null decides if it is displayed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using com.dranelio.oxygen.admin;

namespace com.dranelio.oxygen.viewmodel
{
    public class PropertyinPageVM : BaseOxygenViewModel
    {
        /// <summary>
        /// False means the property is on its automatic value; true means the stored _value is
        /// shown.
        /// </summary>
        bool _isValueForced = false;
        public bool IsValueForced
        {
            get { return _isValueForced; }
            set
            {
                if (_isValueForced == value)
                    return;

                _isValueForced = value;
                // IsDefaultValue, IsReadOnly and Value are all computed from this flag, so each is
                // announced here; without these calls bound controls would keep showing stale
                // results.
                RaisePropertyChanged("IsValueForced");
                RaisePropertyChanged("IsDefaultValue");
                RaisePropertyChanged("IsReadOnly");
                RaisePropertyChanged("Value");
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return !_isValueForced;
            }
        }

        private string _value = null;
        public string Value
        {
            get
            {
                // When not forced, the getter shows the literal "Auto" but _value is kept, so
                // forcing again brings back the earlier text.
                if (!IsValueForced) return "Auto";
                return _value;
            }
            set
            {
                // Compares the stored field, not the displayed text, so assigning while unforced
                // still updates _value even though the getter keeps returning "Auto".
                if (_value == value)
                    return;
                _value = value;
                RaisePropertyChanged("Value");
            }
        }

        private string _oldValue;
        public string OldValue
        {
            get { return _oldValue; }
            set
            {
                if (_oldValue == value)
                    return;
                _oldValue = value;
                RaisePropertyChanged("OldValue");
            }
        }

        public bool IsDefaultValue
        {
            get { return !IsValueForced; }
        }

        private bool _isUsed = true;
        public bool IsUsed
        {
            get { return _isUsed; }
            set
            {
                if (_isUsed == value)
                    return;
                _isUsed = value;
                RaisePropertyChanged("IsUsed");
            }
        }

        public string Name { get; set; }
        public int Id { get; set; }

        private string _autoValue;
        public string AutoValue
        {
            get
            {
                return _autoValue;
            }
            private set
            {
                // IsAutoValueVisible is computed from AutoValue, so both names are raised on each
                // change.
                if (_autoValue != value)
                {
                    _autoValue = value;
                    RaisePropertyChanged("AutoValue", true);
                    RaisePropertyChanged("IsAutoValueVisible", true);


                }
            }
        }

        public Visibility IsAutoValueVisible
        {
            get
            {
                // A null AutoValue, including when FillAutoValue finds no entry for this Id,
                // collapses the display.
                if (this.AutoValue != null)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public const string IsEnabledTextboxPropertyName = "IsEnabledTextbox";

        private bool _isEnabledTextbox;
        public bool IsEnabledTextbox
        {
            get
            {
                return _isEnabledTextbox;
            }
            set
            {
                if(_isEnabledTextbox == value)
                {
                    return;
                }

                _isEnabledTextbox = value;
                RaisePropertyChanged(IsEnabledTextboxPropertyName);
            }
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

        bool _isEnabled = true;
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

        public int NbDomains = 1;


        /// <summary>
        /// When isValueFixed is false Value is never assigned, so it stays null behind the "Auto"
        /// display; the textbox starts enabled only if the property is both enabled and fixed, e.g.
        /// enabled true and fixed false give a disabled textbox and an available edit command.
        /// </summary>
        public PropertyinPageVM(OxygenAdminPropertyDefinition propDef, bool isValueFixed, string fixedvalue, bool used, bool enabled)
        {
            this.Name = propDef.Name;
            this.Id = propDef.Id;
            if (isValueFixed)
            {
                this.IsValueForced = true;
                this.Value = fixedvalue;
            }
            this.IsUsed = used;
            this.IsEnabled = enabled;
            IsEnabledTextbox = enabled && isValueFixed;
            EditTextBoxCommand = new RelayCommand(Editproperty, CanEditProperty);
            SetDefaultValueCommand = new RelayCommand(SetDefaultValue);

        }

        /// <summary>
        /// Leaves both commands null and keeps IsUsed and IsEnabled at their field defaults of
        /// true; Clone builds its copies with this constructor.
        /// </summary>
        public PropertyinPageVM()
        {
        }

        private void Editproperty()
        {
            IsValueForced = true;
            IsEnabledTextbox = true;
        }

        /// <summary>
        /// Editing is offered only while the property is enabled and still on its automatic value,
        /// so an already forced property is not offered this command again.
        /// </summary>
        private bool CanEditProperty()
        {
            return IsEnabled && !IsValueForced;
        }

        public void SetDefaultValue()
        {
            // Only clears the flag; _value stays stored, and the IsValueForced setter raises the
            // dependent notifications.
            IsValueForced = false;
        }

        public void FillAutoValue(Dictionary<int, string> values)
        {
            string val = null;
            // Looks up by Id: for values {5: "10"} and Id 5, AutoValue becomes "10" and is shown,
            // while a missing Id resets AutoValue to null and collapses it.
            if (values.TryGetValue(this.Id, out val))
                this.AutoValue = val;
            else
                this.AutoValue = null;
        }

        /// <summary>
        /// Copies the stored value and IsValueForced, so the clone shows the same value as the
        /// source. The clone has no commands, because the parameterless constructor creates none.
        /// </summary>
        public PropertyinPageVM Clone(PropertyinPageVM prop)
        {
            // Reads the source's field rather than Value, which would return "Auto" when unforced;
            // IsUsed, IsEnabled, IsEnabledTextbox, OldValue and AutoValue are not copied, so the
            // clone takes their defaults.
            return new PropertyinPageVM
                {
                    Id = prop.Id,
                    Name = prop.Name,
                    Value = prop._value,
                    IsValueForced = prop.IsValueForced,
                };
        }
    }
}
