/*
 * Represents one row of a zone's property list: either a separator made by the parameterless
 * constructor, or a property tied to a fixed-value entry. A property counts as forced when an
 * entry with its Id already exists in the page's fixed-values collection. Toggling IsValueForced
 * adds or removes that same entry, and Value shows "Auto" while the value is not forced. The row
 * also listens for FillAutoValuePageEvent messages for its page and shows the matching auto value.
 * Its two commands force the value (only while enabled) or return it to the default.
 */
using com.dranelio.business;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.message;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class PropertyZoneVM : BaseOxygenViewModel
    {
        private Guid _pageGuid;
        private ExternalZoneKey _externalZoneKey;
        private ObservableCollection<ExternalZoneProperty> FixedProperties;
        private ExternalZoneProperty fixedProperty;
        private bool _isValueForced;

        /// <summary>
        /// Stays true only for rows made by the parameterless constructor, and decides which of the
        /// two visibilities below is Visible.
        /// </summary>
        private bool isSeparator = true;

        public Visibility ContentVisibility
        {
            get
            {
                return (isSeparator == false) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility SeparatorVisibility
        {
            get
            {
                return (isSeparator == true) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Flag indicating if the property have an static value
        /// </summary>
        public bool IsValueForced
        {
            get
            {
                return _isValueForced;
            }
            set
            {
                if (_isValueForced != value)
                {
                    _isValueForced = value;
                    if (_isValueForced)
                    {
                        // The same fixedProperty object is added and removed, so a value typed
                        // earlier comes back when the value is forced again.
                        FixedProperties.Add(fixedProperty);
                    }
                    else
                    {
                        FixedProperties.Remove(fixedProperty);
                    }

                    // IsDefaultValue and Value are derived from this flag, so their bindings are
                    // notified as well.
                    RaisePropertyChanged("IsDefaultValue");
                    RaisePropertyChanged("IsValueForced");
                    RaisePropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Flag indicating if the property will use default value
        /// </summary>
        public bool IsDefaultValue
        {
            get
            {
                return !IsValueForced;
            }
        }

        /// <summary>
        /// Value of the static property if exist
        /// </summary>
        public string Value
        {
            get
            {
                if (!IsValueForced)
                {
                    // When the value is not forced the row shows the literal "Auto", while
                    // fixedProperty keeps its stored value.
                    return "Auto";
                }
                else
                {
                    return fixedProperty.Value;
                }
            }
            set
            {
                // The setter writes to fixedProperty whether or not the value is forced; the value
                // reaches the fixed-values list only while the entry is in it.
                if (fixedProperty.Value != value)
                {
                    fixedProperty.Value = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        private string _autoValue;

        /// <summary>
        /// Value of the property if page is used by a static link
        /// </summary>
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
                    RaisePropertyChanged("AutoValue", true);
                    RaisePropertyChanged("IsAutoValueVisible", true);
                }
            }
        }

        public Visibility IsAutoValueVisible
        {
            get
            {
                // Null means no auto value has arrived for this property; any string, even an
                // empty one, makes it visible.
                if (AutoValue != null)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }

            }
        }

        public const string IsEnabledPropertyName = "IsEnabled";
        private bool _isEnabled;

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

        public FontWeight FontWeight
        {
            get
            {
                // Shared properties, which are listed before the separator, are shown in bold.
                return (fixedProperty.IsShared == false) ? FontWeights.Normal : FontWeights.Bold;
            }

        }

        public string Name
        {
            get
            {
                return fixedProperty.NameInZone;
            }
        }

        public string Description
        {
            get
            {
                return fixedProperty.Description;
            }
        }

        public string InitialValue
        {
            get
            {
                return fixedProperty.InitialValue;
            }
        }

        public string Type
        {
            get
            {
                return fixedProperty.PropertyType;
            }
        }

        public int Id
        {
            get
            {
                return fixedProperty.Id;
            }
        }

        public ExternalZoneKey ZoneKey
        {
            get
            {
                return fixedProperty.ZoneKey;
            }
        }

        public bool IsShared
        {
            get
            {
                return fixedProperty.IsShared;
            }
        }

        public ICommand EditTextBoxCommand { get; set; }


        public ICommand SetDefaultValueCommand { get; set; }


        /// <summary>
        /// Constructor for Empty Value
        /// </summary>
        public PropertyZoneVM()
        {
            // A separator still gets an empty fixedProperty, so getters such as Name read from an
            // object; it registers no messages and creates no commands.
            fixedProperty = new ExternalZoneProperty(ZoneProvider.InDatabase);
        }

        public PropertyZoneVM(
            ExternalZonePropertyDefinition propDef,
            ObservableCollection<ExternalZoneProperty> fixedValues,
            Guid pageGuid, ExternalZoneKey externalZoneKey, bool isEnabled)
        {
            try
            {
                isSeparator = false;
                _externalZoneKey = externalZoneKey;
                _pageGuid = pageGuid;
                _isEnabled = isEnabled;

                FixedProperties = fixedValues;

                // Matching is by Id only; the first match becomes fixedProperty and marks the row
                // as forced.
                ExternalZoneProperty p = fixedValues.FirstOrDefault(p2 => p2.Id == propDef.Id);

                if (p != null)
                {
                    fixedProperty = p;
                    // The backing field is set directly so the setter does not add the entry to
                    // the list it was just found in.
                    _isValueForced = true;
                    RaisePropertyChanged("IsValueForced", true);
                    RaisePropertyChanged("Value", true);
                }
                else
                {
                    // Copy property definition to fixed properties without value
                    fixedProperty = new ExternalZoneProperty(propDef);
                }

                // Editing is allowed only while IsEnabled is true; returning to the default is
                // always allowed.
                EditTextBoxCommand = new RelayCommand(Editproperty, CanEditProperty);
                SetDefaultValueCommand = new RelayCommand(SetDefaultValue);

                RegisterMessages();
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(delegate ()
                {
                    MsgBoxService.ShowError(ex.Message);
                }));
            }

        }

        private void RegisterMessages()
        {
            // The registration is made on Messenger.Default with this instance as the recipient.
            Messenger.Default.Register<FillAutoValuePageEvent>
                (this,
                (msg) =>
                {
                    // The handler runs on the dispatcher at ApplicationIdle and ignores messages
                    // for other pages. The lookup key pairs the zone key with this property's Id,
                    // and a missing key sets AutoValue back to null.
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(delegate ()
                    {
                        if (_pageGuid == msg.PageGuid)
                        {
                            string result = null;

                            if (msg.ZonePropertyValueCollection.TryGetValue(new wcf.oxygen.admin.FillAutoValuesResult.ZonePropKey(_externalZoneKey, Id), out result))
                            {
                                AutoValue = result;
                            }
                            else
                            {
                                AutoValue = null;
                            }
                        }
                    }));
                }
                );
        }

        public ExternalZonePropertyDefinition GetUnderlyingPropDef()
        {
            // Only the provider taken from ZoneKey, the name and the type are set.
            var res = new ExternalZonePropertyDefinition(ZoneKey.Provider);
            res.Name = Name;
            res.PropertyType = Type;

            return res;
        }

        public ExternalZonePropertyDefinition GetUnderlyingFixedProperty()
        {
            // Returns null for a row that uses its default value; otherwise returns a new object
            // carrying the name, type and current value.
            if (IsValueForced)
            {
                var res = new ExternalZoneProperty(ZoneKey.Provider);
                res.Name = Name;
                res.PropertyType = Type;
                res.Value = Value;

                return res;
            }
            return null;
        }

        private void Editproperty()
        {
            IsValueForced = true;
        }

        private bool CanEditProperty()
        {
            return (IsEnabled);
        }

        private void SetDefaultValue()
        {
            IsValueForced = false;
        }
    }
}
