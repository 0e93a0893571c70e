using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.oxygen.viewmodel.publication;

namespace com.dranelio.oxygen.viewmodel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        static ViewModelLocator()
        {
            // The provider must be set before any property getter runs, since every getter goes
            // through ServiceLocator.Current. Doing it in the static constructor guarantees it
            // happens before the first instance of the locator is used.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            //MVVM Light Toolkit V4 SimpleIoc : enregistrement de toutes les classes gérées directement depuis l'IOC
            SimpleIoc.Default.Register<LoginViewModel>(); // Première connexion
            SimpleIoc.Default.Register<SearchToolViewModel>(); // Partie recherche
            SimpleIoc.Default.Register<SearchViewModel>(); // Partie recherche
            SimpleIoc.Default.Register<ResultsToolViewModel>(); // Partie résultats de recherche
            SimpleIoc.Default.Register<BookmarkToolViewModel>(); // Outil bookmarks
            SimpleIoc.Default.Register<MenuViewModel>(); // Gestion du menu principal
            // Some of these view models have no property on this class. They can still be resolved
            // directly through ServiceLocator.Current.
            SimpleIoc.Default.Register<QuestionViewModel>(); // Question dialog box
            SimpleIoc.Default.Register<LogSaveViewModel>(); // Log dialog box
            SimpleIoc.Default.Register<ContextViewModel>(); // Context dialog box
            SimpleIoc.Default.Register<TemplateListViewModel>(); // Liste des template + outil template
            SimpleIoc.Default.Register<PropertyViewModel>(); // Property
            SimpleIoc.Default.Register<PropertyDefinitionViewModel>(); // Definition des propriétés
            SimpleIoc.Default.Register<PropertyDefinitionListViewModel>(); // Liste de définition des propriétés
            SimpleIoc.Default.Register<DomainListViewModel>(); // Liste des domaines
            SimpleIoc.Default.Register<EntityDomainsViewModel>(); // Entité de domaine
            SimpleIoc.Default.Register<PropertiesDefinitionInDomainViewModel>(); // Entité de domaine
            SimpleIoc.Default.Register<ExternalZoneListViewModel>();//Zone(simple, complexe, double)
            SimpleIoc.Default.Register<PropertiesZoneViewModel>();//Property d'une zone (simple, complexe, double)
            SimpleIoc.Default.Register<PublicationViewModel>();
            SimpleIoc.Default.Register<ProfileViewModel>();
            SimpleIoc.Default.Register<UrlAliasViewModel>();//Url Alias tool
        }

        /// <summary>
        /// GetInstance without a key returns the same cached instance on every call. Every binding
        /// that uses this property therefore shares one LoginViewModel, and the pattern is the same
        /// for all the getters below.
        /// </summary>
        public LoginViewModel LoginView
        {
            get
            {
                return ServiceLocator.Current.GetInstance<LoginViewModel>();
            }
        }

        public SearchToolViewModel SearchToolVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SearchToolViewModel>();
            }
        }

        public SearchViewModel SearchVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SearchViewModel>();
            }
        }

        public ResultsToolViewModel ResultsToolVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<ResultsToolViewModel>();
            }
        }

        public BookmarkToolViewModel BookmarkToolVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<BookmarkToolViewModel>();
            }
        }

        public MenuViewModel MenuVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MenuViewModel>();
            }
        }

        public TemplateListViewModel TemplateListVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<TemplateListViewModel>();
            }
        }

        public DomainListViewModel DomainListVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<DomainListViewModel>();
            }
        }

        public PropertyDefinitionListViewModel PropertyDefinitionListVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PropertyDefinitionListViewModel>();
            }
        }

        //Zones
        public ExternalZoneListViewModel ExternalZoneVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<ExternalZoneListViewModel>();
            }
        }

        public PropertiesZoneViewModel PropertiesZoneVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PropertiesZoneViewModel>();
            }
        }

        public PublicationViewModel PublicationVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PublicationViewModel>();
            }
        }

        // ProfileVM
        public ProfileViewModel ProfileVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<ProfileViewModel>();
            }
        }

        // URL tool
        public UrlAliasViewModel UrlAliasVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<UrlAliasViewModel>();
            }
        }
    }
}
