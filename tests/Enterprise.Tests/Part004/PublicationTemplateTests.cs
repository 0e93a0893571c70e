using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.dranelio.business.admin;
using com.dranelio.process.admin;
using com.dranelio.process.admin.utils.config;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// The publication wizard proposes the templates of the story's type whose filters match the
    /// story. When none matches exactly, the filter types of the settings are wildcarded: the
    /// sorted ones (event, then recurring event) one after the other, the unsorted ones (topic,
    /// provider, agency) by subsets. The templates are read from the configured file.
    /// </summary>
    public class PublicationTemplateTests
    {
        private const string Templates = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""templatetypes"" type=""com.dranelio.process.admin.utils.config.TemplateSection, com.dranelio.process.admin"" />
  </configSections>
  <templatetypes>
    <add type=""Story"">
      <templates>
        <add name=""sport-five"">
          <partners />
          <priorities>
            <add priority=""Home"" isdefault=""true"" />
            <add priority=""Event"" />
          </priorities>
          <filters>
            <add type=""rev"" key=""-1"" />
            <add type=""evt"" key=""-1"" />
            <add type=""spo"" key=""5"" />
            <add type=""top"" key=""-1"" />
            <add type=""pvd"" key=""Dranelio"" />
            <add type=""wag"" key=""-1"" />
            <add type=""lan"" key=""English"" />
          </filters>
        </add>
      </templates>
    </add>
  </templatetypes>
</configuration>";

        static PublicationTemplateTests()
        {
            Directory.CreateDirectory("Config");
            File.WriteAllText(Path.Combine("Config", "PublicationTemplates.config"), Templates);
        }

        [Theory]
        // exact match
        [InlineData("5", "-1", "-1", "sport-five")]
        // event wildcarded (sorted type), then topic (unsorted type) with it
        [InlineData("5", "12", "-1", "sport-five")]
        [InlineData("5", "12", "7", "sport-five")]
        // the sport is never wildcarded
        [InlineData("6", "-1", "-1", null)]
        public void Templates_match_the_story_filters_with_the_configured_fallbacks(string sport, string evt, string topic, string expected)
        {
            var filters = new List<FilterElement>
            {
                new FilterElement(TemplateFilterType.rev, "-1"),
                new FilterElement(TemplateFilterType.evt, evt),
                new FilterElement(TemplateFilterType.spo, sport),
                new FilterElement(TemplateFilterType.top, topic),
                new FilterElement(TemplateFilterType.pvd, AdminDataProvider.Dranelio.ToString()),
                new FilterElement(TemplateFilterType.wag, "-1"),
                new FilterElement(TemplateFilterType.lan, AdminLanguage.English.ToString()),
            };

            var templates = GetPublicationTemplates(filters);

            Assert.Equal(expected == null ? new string[0] : new[] { expected }, templates.Select(t => t.Name).ToArray());
            // The story has no event: the Event priority is not offered, Home stays.
            Assert.All(templates, t => Assert.Equal(new[] { AdminPagePriority.Home }, t.Priorities.Select(p => p.Priority).ToArray()));
        }

        /// <summary>
        /// The search over filter elements, for a story not saved yet (no publication of its own).
        /// </summary>
        private static AdminPublicationTemplate[] GetPublicationTemplates(List<FilterElement> filters)
        {
            var method = typeof(AdminPublicationProcess).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == "GetPublicationTemplates" && m.GetParameters().Length == 8);
            try
            {
                return (AdminPublicationTemplate[])method.Invoke(new AdminPublicationProcess(),
                    new object[] { AdminLanguage.English, AdminDataType.Story, AdminDataProvider.Dranelio, filters, -1, null, null, null });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
