/*
 * Wraps one property definition as a row exposing its name, type and value, with a command to open
 * its window. Another command removes the row from a collection passed as the parameter. Removal
 * is allowed only while IsEnabled is true, and changing IsEnabled notifies that command so bound
 * controls update.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class PropertyDefinitionItemViewModel : BaseOxygenViewModel
    {
        private OxygenAdminPropertyDefinition _propDef;

        /// <summary>
        /// Sets and gets the PropDef property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public OxygenAdminPropertyDefinition PropDef
        {
            get
            {
                return _propDef;
            }
            set
            {
                // Name, PropertyType and Value read from the definition, so each is announced when
                // it is replaced; assigning the same instance does nothing.
                if (value != _propDef)
                {
                    _propDef = value;
                    RaisePropertyChanged("Name");
                    RaisePropertyChanged("PropertyType");
                    RaisePropertyChanged("Value");
                }
            }
        }

        public string Name
        {
            get
            {
                if (PropDef != null)
                {
                    return PropDef.Name;
                }
                return string.Empty;
            }
        }

        public string PropertyType
        {
            get
            {
                if (PropDef != null)
                {
                    return PropDef.PropertyType;
                }
                return string.Empty;
            }
        }

        public string Value
        {
            get
            {
                if (PropDef != null)
                {
                    return PropDef.Value;
                }
                return string.Empty;
            }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                    // RemoveCommand must already exist here, because this runs on every change,
                    // including the constructor's first assignment of true.
                    RemoveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public PropertyDefinitionItemViewModel(OxygenAdminPropertyDefinition def, bool canRemove)
        {
            PropDef = def;
            // Set after PropDef; with canRemove false the field already holds false, so the setter
            // does nothing.
            IsEnabled = canRemove;
        }

        public RelayCommand<ObservableCollection<PropertyDefinitionItemViewModel>> RemoveCommand { get; private set; }

        public RelayCommand OpenCommand { get; private set; }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            // The parameter is the collection holding this row; rows built by
            // PropertiesDefinitionInDomainViewModel pass false, so Remove stays disabled for them.
            RemoveCommand = new RelayCommand<ObservableCollection<PropertyDefinitionItemViewModel>>(
                coll => coll.Remove(this),
                coll => IsEnabled);

            OpenCommand = new RelayCommand(() => WindowManager.OpenEntityWindow(PropDef, false, false));
        }
    }
}
