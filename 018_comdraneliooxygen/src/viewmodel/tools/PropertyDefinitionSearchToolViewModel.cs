/*
 * Specialises the base search for property definitions: it uses the property definition service
 * client and sends both the search text and a property type as the filter.
 */
using System.ServiceModel;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.view.tools;
using com.dranelio.asynchronous.wcf;
using GalaSoft.MvvmLight.Messaging;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.wcf.oxygen.admin;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class PropertyDefinitionSearchToolViewModel : BaseSearchToolViewModel<OxygenPropertyDefinitionServiceClient>
    {
        public string PropertyType
        {
            get
            {
                return _propertyType;
            }
            set
            {
                if (_propertyType == value)
                {
                    return;
                }
                _propertyType = value;
                RaisePropertyChanged("PropertyType");
            }
        }

        /// <summary>
        /// Starts empty like SearchText, so a search before it is set sends an empty type value.
        /// </summary>
        private string _propertyType = string.Empty;

        public PropertyDefinitionSearchToolViewModel() : base()
        {        
        }

        protected override FindOxygenEntitiesParameters CreateParameters()
        {
            // Built again on each Search, so the text and type current when the command runs are
            // sent.
            return new FindPropertyDefinitionParameters()
            {
                SearchString = SearchText,
                PropertyType = PropertyType
            };
        }
    }
}
