/*
 * Reads RedirectElement rules the way the configuration system does. Read writes a temporary
 * .config file that declares a section whose type is the nested RedirectSection, opens it with
 * OpenMappedExeConfiguration, returns its rule and deletes the file. The tests then check a regex
 * rule and a string-mode rule.
 */
using System;
using System.Configuration;
using System.IO;
using com.dranelio.twilight.shared;
using Xunit;

namespace Enterprise.Tests.Part020
{
    public class RedirectElementTests
    {
        /// <summary>
        /// The file names this type by its AssemblyQualifiedName, so the configuration system
        /// creates the section from that string.
        /// </summary>
        public class RedirectSection : ConfigurationSection
        {
            [ConfigurationProperty("rule")]
            public RedirectElement Rule { get { return (RedirectElement)this["rule"]; } }
        }

        private static RedirectElement Read(string rule)
        {
            // The Guid in the file name keeps concurrent runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), "p020-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(file,
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"redirects\" type=\"" + typeof(RedirectSection).AssemblyQualifiedName + "\"/>" +
                "</configSections><redirects>" + rule + "</redirects></configuration>");
            try
            {
                var map = new ExeConfigurationFileMap { ExeConfigFilename = file };
                var configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                return ((RedirectSection)configuration.GetSection("redirects")).Rule;
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RedirectRuleIsReadFromAConfigurationFile()
        {
            // In the file the C# escapes become ^/news/(\d+)$, so Replace turns "/news/42" into
            // "/articles/" plus group 1, giving "/articles/42".
            RedirectElement rule = Read("<rule Name=\"old-news\" Pattern=\"^/news/(\\d+)$\" Replacement=\"/articles/$1\" Permanent=\"true\"/>");

            Assert.Equal("old-news", rule.Name);
            Assert.True(rule.Permanent);
            Assert.False(rule.StringMode);
            Assert.Equal("/articles/42", rule.Regex.Replace("/news/42", rule.Replacement));
        }

        [Fact]
        public void StringModeRuleHasNoRegex()
        {
            RedirectElement rule = Read("<rule Name=\"home\" Pattern=\"/index.html\" Replacement=\"/\" StringMode=\"true\"/>");

            // A missing Permanent attribute reads as false, and StringMode="true" leaves Regex
            // null.
            Assert.False(rule.Permanent);
            Assert.Null(rule.Regex);
        }
    }
}
