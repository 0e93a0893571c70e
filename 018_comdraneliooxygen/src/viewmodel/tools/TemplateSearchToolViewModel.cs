/*
 * Holds the template search tool's inputs and packs them into FindTemplateParameters. The inputs
 * are the search text, a page type chosen from every MimeType value listed by the constructor, and
 * free-text region names.
 */
using System.Collections.ObjectModel;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.wcf.oxygen.admin.clients;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class TemplateSearchToolViewModel : BaseSearchToolViewModel<OxygenTemplateServiceClient>
    {
        private string _RegionNames = string.Empty;

        private MimeType _PageType;
        private ObservableCollection<MimeType> _AvailablePageTypes = new ObservableCollection<MimeType>();

        public MimeType SelectedPageType
        {
            get { return _PageType; }
            set
            {
                if (_PageType == value)
                {
                    return;
                }
                _PageType = value;
                RaisePropertyChanged("SelectedPageType");
            }
        }

        public string RegionNames
        {
            get { return _RegionNames; }
            set
            {
                // The comparison ignores case, so a change of letter case alone is dropped.
                // Example: "Header" to "HEADER" keeps "Header" and raises no notification.
                if (string.Equals(_RegionNames, value, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }
                _RegionNames = value;
                RaisePropertyChanged("RegionNames");
            }
        }

        public ObservableCollection<MimeType> AvailablePageTypes
        {
            get { return _AvailablePageTypes; }
        }

        public TemplateSearchToolViewModel()
        {
            // Lists every MimeType value as a page type the view can offer.
            foreach (MimeType item in MimeType.GetValues(typeof(MimeType)))
            {
                AvailablePageTypes.Add(item);
            }
        }

        protected override com.dranelio.wcf.oxygen.admin.FindOxygenEntitiesParameters CreateParameters()
        {
            // RegionNames is passed as typed, with no splitting or trimming.
            return new com.dranelio.wcf.oxygen.admin.FindTemplateParameters
            {
                SearchString = this.SearchText,
                PageType = this.SelectedPageType,
                RegionNames = RegionNames
            };
        }
    }
}
