/*
 * Builds a VideoEncodingConfig from the XML file named by the EncodingConfigFile setting, which is
 * handed to the FileWatcherCache base as a FileInfo. LoadConfig first parses the file into the
 * xmlConfiguration field, then each Load method reads its own section under the config root. The
 * postprocess and logaction elements are passed on as raw XElements, preprocess and incipit
 * contexts become ContextPartner lists, and email elements become profiles keyed by language id.
 * Encoding elements become EncodingProfile objects whose action XML has its $(...) placeholders
 * filled from the profile's own attributes. Every section loader depends on LoadXmlConfiguration
 * having run first within the same LoadConfig call.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.IO;
using com.dranelio.logging;
using com.dranelio.caching;
using com.dranelio.business.admin;
using com.dranelio.toolkit;
using com.dranelio.factory.admin.Properties;


namespace com.dranelio.factory.admin.utils.config
{
    class VideoEncodingCache : FileWatcherCache<VideoEncodingConfig>
    {
        /// <summary>
        /// Parsed document shared by all the section loaders. It is null when parsing failed, and
        /// then each loader returns its default instead: null for the XML and context sections, an
        /// empty collection for emails and encodings.
        /// </summary>
        private XDocument xmlConfiguration;
        /// <summary>
        /// The file path is read from application settings once, when the cache is constructed.
        /// </summary>
        internal VideoEncodingCache() :
            base(new FileInfo(Settings.Default.EncodingConfigFile))
        {
        }

        /// <summary>
        /// Always returns a new object. If the XML could not be parsed, all six properties stay
        /// null and the method still succeeds; only a missing file makes the load stop with an
        /// exception.
        /// </summary>
        protected override VideoEncodingConfig LoadConfig()
        {
            Log.Info("Loading VideoEncodingConfig ....");
            VideoEncodingConfig videoEncodingConfig = new VideoEncodingConfig();
            LoadXmlConfiguration();

            if (xmlConfiguration != null)
            {
                videoEncodingConfig.PostProcessActions = LoadPostProcess();
                videoEncodingConfig.EmailProfiles = LoadEmailProfiles();
                videoEncodingConfig.PreProcessActions = LoadPreProcess();
                videoEncodingConfig.EncodingProfiles = LoadEncodingProfiles();
                videoEncodingConfig.LogAction = LoadLogAction();
                videoEncodingConfig.IncipitActions = LoadIncipit();
            }
            Log.Info("Loading VideoEncodingConfig Done");
            return videoEncodingConfig;
        }

        /// <summary>
        /// A missing file is treated as fatal and throws ApplicationException. Any exception raised
        /// while parsing is only logged and leaves xmlConfiguration null, so the caller gets an
        /// empty configuration rather than an error.
        /// </summary>
        private void LoadXmlConfiguration()
        {
            XDocument doc = null;
            if (!ConfigFile.Exists)
            {
                Log.Error("Cannot find the configuration File (Add the property setting in .config file [EncodingConfigFile]");
                throw new ApplicationException("Cannot find the configuration File (Add the property in .config file [EncodingConfigFile]");
            }
            Log.Info("Loading configuration File {0} ...", ConfigFile.FullName);
            try
            {
                doc = new XDocument();
                doc = XDocument.Load(ConfigFile.FullName);
                Log.Info("Configuration File {0} successfully loaded", ConfigFile.FullName);                
            }
            catch (Exception e)
            {
                Log.Error("Cannot Load the Configuration File {0}.", e, ConfigFile.FullName);
                doc = null;
            }

            xmlConfiguration = doc;
        }

        private XElement LoadPostProcess()
        {
            Log.Info("Loading Postprocess actions ....");
            XElement postprocess = null;
            if (xmlConfiguration != null)
            {
                postprocess = xmlConfiguration.Element("config").Element("postprocess");
            }
            Log.Info("Loading Postprocess actions Done");
            return postprocess;
        }

        /// <summary>
        /// Passes a null profile to LoadContexts. Each ContextPartner therefore keeps all child
        /// elements of its context untouched, with no placeholder substitution and no registration
        /// on any EncodingProfile.
        /// </summary>
        protected List<ContextPartner> LoadPreProcess()
        {
            Log.Info("Loading Preprocess actions ....");
            List<ContextPartner> preprocess = null;
            if (xmlConfiguration != null)
            {
                preprocess = LoadContexts(xmlConfiguration.Element("config").Element("preprocess").Elements("context"), null);
            }

            Log.Info("Loading Preprocess actions Done");
            return preprocess;
        }

        /// <summary>
        /// Same handling as preprocess: the contexts are read without a profile, so their child XML
        /// is kept as written.
        /// </summary>
        protected List<ContextPartner> LoadIncipit()
        {
            Log.Info("Loading incipit actions ....");
            List<ContextPartner> incipit = null;
            if (xmlConfiguration != null)
            {
                incipit = LoadContexts(xmlConfiguration.Element("config").Element("incipit").Elements("context"), null);
            }

            Log.Info("Loading Incipit actions Done");
            return incipit;
        }


        private XElement LoadLogAction()
        {
            Log.Info("Loading Log action ....");
            XElement logaction = null;
            if (xmlConfiguration != null)
            {
                logaction = xmlConfiguration.Element("config").Element("logaction");
            }
            Log.Info("Loading Log action Done");
            return logaction;
        }

        private Dictionary<int, EmailProfile> LoadEmailProfiles()
        {
            Log.Info("Loading Email Profiles ....");
            Dictionary<int, EmailProfile> emailsresult = new Dictionary<int, EmailProfile>();
            if (xmlConfiguration != null)
            {
                // Collects email elements under every emails element anywhere in the document.
                // Entries whose languageid does not parse as an integer are skipped. Two entries
                // with the same id make Dictionary.Add throw ArgumentException, which aborts the
                // whole LoadConfig call.
                foreach (XElement emails in xmlConfiguration.Descendants("emails").Descendants("email"))
                {
                    int id;
                    if (int.TryParse(emails.GetAttributeValue("languageid"), out id))
                    {
                        emailsresult.Add(id, new EmailProfile(emails));
                    }
                }
            }
            Log.Info("Loading Email Profiles Done");
            return emailsresult;
        }

        private List<EncodingProfile> LoadEncodingProfiles()
        {
            Log.Info("Loading Encodings ....");
            List<EncodingProfile> result = new List<EncodingProfile>();            
            if (xmlConfiguration != null)
            {
                // Every element named encoding below any encodings element becomes one
                // EncodingProfile, at whatever depth it sits.
                foreach (XElement encoding in xmlConfiguration.Descendants("encodings"))
                {
                    foreach (XElement encodingprofile in from item in encoding.Descendants()
                                                         where item.Name == "encoding"
                                                         select item)
                    {

                        EncodingProfile itemProfile = new EncodingProfile();
                        itemProfile.Name = encodingprofile.GetAttributeValue("profile");
                        // FormatId, BitRate, Width and Height stay null when the attribute text is
                        // null or empty. Non-numeric text makes ParseNullableInt throw.
                        itemProfile.FormatId = ParseNullableInt(encodingprofile.GetAttributeValue("formatid"));
                        itemProfile.BitRate = ParseNullableInt(encodingprofile.GetAttributeValue("bitrate"));
                        itemProfile.Width = ParseNullableInt(encodingprofile.GetAttributeValue("width"));
                        itemProfile.Height = ParseNullableInt(encodingprofile.GetAttributeValue("height"));
                        itemProfile.Extension = encodingprofile.GetAttributeValue("extension");
						string avid = encodingprofile.GetAttributeValue("avid");
                        if (!string.IsNullOrEmpty(avid))
                        {
                            // Accepts only text that bool.Parse understands, that is true or false
                            // in any letter case. Empty text leaves IsAvidProfile at its default.
                            itemProfile.IsAvidProfile = bool.Parse(avid);
                        }

                        string languages = encodingprofile.GetAttributeValue("storylanguages");
                        string notlanguages = encodingprofile.GetAttributeValue("exceptstorylanguages");
                        LoadEncodingLanguages(languages, notlanguages, itemProfile);

                        // The order matters here. Extension, FormatId, BitRate, Width and Height
                        // must be set above before these three calls, because each call
                        // substitutes those values into the action XML it stores.
                        LoadEncodingCommonPrePartners(encodingprofile.Descendants("commonprepartners"), itemProfile);
                        // The returned list is discarded at this point; LoadContexts records each
                        // context on the profile's Partners list itself.
                        LoadContexts(encodingprofile.Descendants("context"), itemProfile);
                        LoadEncodingCommonPostPartners(encodingprofile.Descendants("commonpostpartners"), itemProfile);

                        result.Add(itemProfile);
                    }
                }
            }


            Log.Info("Loading Encodings Done");

            return result;
        }


        /// <summary>
        /// Builds StoryLanguages as the included set minus the excluded set. Example:
        /// storylanguages "1,3" with exceptstorylanguages "3" adds only language 1. An empty or "*"
        /// storylanguages starts from every AdminLanguage value, so "*" with exception "2" adds
        /// every value except 2.
        /// </summary>
        private void LoadEncodingLanguages(string languages, string notlanguages, EncodingProfile encodingProfile)
        {
            IEnumerable<AdminLanguage> notlanguagesenum = getLanguagesFromString(notlanguages);
            IEnumerable<AdminLanguage> languagesenum;

            if (string.IsNullOrEmpty(languages) || languages.Equals("*"))
            {
                languagesenum = Enum.GetValues(typeof(AdminLanguage)).Cast<AdminLanguage>();
            }
            else
            {
                languagesenum = getLanguagesFromString(languages);
            }

            foreach (AdminLanguage lan in languagesenum)
            {
                if (!notlanguagesenum.Contains(lan))
                {
                    encodingProfile.StoryLanguages.Add(lan);
                }
            }

        }

        /// <summary>
        /// Splits on commas and keeps each piece that int.TryParse accepts, so "1, x,4" yields 1
        /// and 4. Numbers outside the enum's defined values are still cast and kept. Null or empty
        /// input gives an empty list.
        /// </summary>
        private IEnumerable<AdminLanguage> getLanguagesFromString(string languages)
        {
            List<AdminLanguage> result = new List<AdminLanguage>();
            if (!string.IsNullOrEmpty(languages))
            {
                string[] languagesnum = languages.Split(',');
                int iValue = 0;
                foreach (string language in languagesnum)
                {
                    if (int.TryParse(language, out iValue))
                    {
                        result.Add((AdminLanguage)iValue);
                    }
                }

            }

            return result;
        }

        private void LoadEncodingCommonPrePartners(IEnumerable<XElement> prePartners, EncodingProfile encoding)
        {
            // Takes every action element at any depth below the commonprepartners elements and
            // stores new copies with the profile's placeholders filled in.
            encoding.CommonPrePartners = replaceEncodingVariablesInList((from item in prePartners.Descendants()
                                                                         where item.Name == "action"
                                                                         select item), encoding);
        }

        /// <summary>
        /// Turns each context element into a ContextPartner. Sport, partner and language are set
        /// only when they parse as integers; otherwise the properties keep their defaults. Events
        /// is a semicolon-separated list, so "12;x;15" yields 12 and 15. With a profile, InnerXml
        /// holds only the context's substituted partner child, and the partner is also appended to
        /// that profile's Partners. Without a profile, InnerXml holds the context's own child
        /// elements as they stand.
        /// </summary>
        private List<ContextPartner> LoadContexts(IEnumerable<XElement> contexts, EncodingProfile encoding)
        {
            List<ContextPartner> partners = new List<ContextPartner>();

            if (contexts != null)
            {
                foreach (XElement partnerXML in contexts)
                {
                    ContextPartner partner = new ContextPartner();

                    int iValue;
                    if (int.TryParse(partnerXML.GetAttributeValue("sport"), out iValue))
                    {
                        partner.SportId = iValue;
                    }

                    if (int.TryParse(partnerXML.GetAttributeValue("partner"), out iValue))
                    {
                        partner.PartnerId = iValue;
                    }

                    if (int.TryParse(partnerXML.GetAttributeValue("language"), out iValue))
                    {
                        partner.LangId = iValue;
                    }

                    string events = partnerXML.GetAttributeValue("events");

                    if (!string.IsNullOrEmpty(events))
                    {
                        List<int> eventlist = new List<int>();
                        foreach (string eventid in events.Split(';'))
                        {
                            if (int.TryParse(eventid, out iValue))
                            {
                                eventlist.Add(iValue);
                            }
                        }
                        partner.EventIds = eventlist;
                    }


                    VideoEncodingType vtype;
                    // Enum.TryParse is case-sensitive here and also accepts numeric text. A value
                    // that does not match leaves EncodingType unchanged.
                    if (Enum.TryParse<VideoEncodingType>(partnerXML.GetAttributeValue("videoencodingtype"), out vtype))
                    {
                        partner.EncodingType = vtype;
                    }

                    if (encoding != null)
                    {
                        // Element("partner") reads the child element named partner, which is
                        // separate from the partner attribute read above.
                        partner.InnerXml = new List<XElement>() { replaceEncodingVariables(partnerXML.Element("partner"), encoding) };
                        encoding.Partners.Add(partner);
                    }
                    else
                    {
                        // Elements() is a lazy LINQ to XML query over the loaded document, not a
                        // copied list.
                        partner.InnerXml = partnerXML.Elements();
                    }
                    
                    partners.Add(partner);
                }

            }

            return partners;
        }

        private void LoadEncodingCommonPostPartners(IEnumerable<XElement> postPartners, EncodingProfile encoding)
        {
            encoding.CommonPostPartners = replaceEncodingVariablesInList((from item in postPartners.Descendants()
                                                                          where item.Name == "action"
                                                                          select item), encoding);
        }

        private IEnumerable<XElement> replaceEncodingVariablesInList(IEnumerable<XElement> collection, EncodingProfile encodingProfile)
        {
            List<XElement> result = new List<XElement>();
            foreach (XElement item in collection)
            {
                result.Add(replaceEncodingVariables(item, encodingProfile));
            }

            return result;
        }

        /// <summary>
        /// Serialises the element to text, replaces the placeholders and parses the result into a
        /// new element, so the source document is never changed. $(extension) is always replaced,
        /// and a null Extension simply removes the token; the numeric tokens are replaced only when
        /// they have a value. Example: Extension "mp4", BitRate 800 and Width null turn
        /// file="a.$(extension)" rate="$(bitrate)" w="$(width)" into file="a.mp4" rate="800"
        /// w="$(width)".
        /// </summary>
        private XElement replaceEncodingVariables(XElement item, EncodingProfile encodingProfile)
        {
            string itemProfileString = item.ToString().Replace("$(extension)", encodingProfile.Extension);
            if (encodingProfile.FormatId.HasValue){
                itemProfileString = itemProfileString.Replace("$(format_id)", encodingProfile.FormatId.ToString());
            }

            if (encodingProfile.BitRate.HasValue)
            {
                itemProfileString = itemProfileString.Replace("$(bitrate)", encodingProfile.BitRate.ToString());
            }

            if (encodingProfile.Width.HasValue)
            {
                itemProfileString = itemProfileString.Replace("$(width)", encodingProfile.Width.ToString());
            }

            if (encodingProfile.Height.HasValue)
            {
                itemProfileString = itemProfileString.Replace("$(height)", encodingProfile.Height.ToString());
            }

            return XElement.Parse(itemProfileString);
        }

        /// <summary>
        /// Unlike the TryParse calls elsewhere, this uses int.Parse, so non-numeric text throws
        /// FormatException and aborts the load.
        /// </summary>
        private static int? ParseNullableInt(string s)
        {
            int? result = null;
            if (!string.IsNullOrEmpty(s))
            {
                result = int.Parse(s);
            }
            return result;
        }




    }


    /// <summary>
    /// Result that LoadConfig returns. The postprocess and log action sections stay as raw XML for
    /// the caller to read.
    /// </summary>
    public class VideoEncodingConfig
    {
        public Dictionary<int, EmailProfile> EmailProfiles { get; set; }

        public XElement PostProcessActions { get; set; }

        public List<ContextPartner> PreProcessActions { get; set; }

        public XElement LogAction { get; set; }

        public List<EncodingProfile> EncodingProfiles { get; set; }

        public List<ContextPartner> IncipitActions { get; set; }
    }
}
