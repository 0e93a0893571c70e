/*
 * Builds an in-memory lookup of story templates, grouped by category, from the file named in
 * settings. The section name passed to the base matches TtlTemplateSection's node.
 * TransformConfigSection turns that section into a dictionary from category to a list of
 * templates, each carrying a language-to-text map.
 */
using System.Collections.Generic;
using System.IO;
using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin.utils.config
{
    internal sealed class TtlTemplateConfigCache : FileWatcherConfigSectionCache<Dictionary<string, List<TtlStoryTemplate>>, TtlTemplateSection>
    {
        public TtlTemplateConfigCache ()
            : base (new FileInfo (Settings.Default.TtlStoryTemplatesConfigFile), "ttltemplates")
        {
        }

        protected override Dictionary<string, List<TtlStoryTemplate>> TransformConfigSection ( TtlTemplateSection configSection )
        {
            var result = new Dictionary<string, List<TtlStoryTemplate>> ();

            foreach (TtlTemplateElement template in configSection.Templates)
            {
                var ttlTemplate = new TtlStoryTemplate
                {
                    Name = template.Name,
                    Type = template.Type,
                    TemplateDict = new Dictionary<AdminLanguage, string>()
                };
                
                foreach (TtlTextElement textElm in template.Values)
                {
                    // Only the first text for a language is kept; later ones are skipped instead
                    // of making Add throw on a duplicate key.
                    if (!ttlTemplate.TemplateDict.ContainsKey(textElm.Language))
                    {
                        ttlTemplate.TemplateDict.Add ( textElm.Language, textElm.Text );
                    }
                }

                List<TtlStoryTemplate> categoryList;
                // TryGetValue leaves categoryList null for a new category, so a list is created
                // and registered once and later templates append to it. Example: categories A, B,
                // A give two keys, with A holding two templates.
                result.TryGetValue(template.Category, out categoryList);
                if (categoryList == null)
                {
                    categoryList = new List<TtlStoryTemplate>();
                    result.Add ( template.Category, categoryList );
                }
                categoryList.Add(ttlTemplate);
            }

            return result;
        }

    }
}
