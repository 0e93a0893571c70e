/*
 * Writes a packshot file with two entries into the Config folder under the working directory. It
 * then checks that AdminPackshotProcess returns the names, paths, default flag and language in
 * document order.
 */
using System.IO;
using System.Linq;
using com.dranelio.process.admin;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// The packshots (pre and post rolls) offered for a video's encoding come from the configured
    /// packshot file.
    /// </summary>
    public class PackshotTests
    {
        [Fact]
        public void Packshots_are_read_from_the_configured_file()
        {
            Directory.CreateDirectory("Config");
            File.WriteAllText(Path.Combine("Config", "Packshot.xml"),
                @"<config><packshots>
                    <packshot name=""Logo"" path=""\\filer\packshot\logo.mp4"" isdefault=""true"" />
                    <packshot name=""Logo FR"" path=""\\filer\packshot\logo_fr.mp4"" language=""3"" />
                  </packshots></config>");

            var packshots = new AdminPackshotProcess().GetAdminPackshots();

            Assert.Equal(new[] { "Logo", "Logo FR" }, packshots.Select(p => p.Name).ToArray());
            Assert.Equal(@"\\filer\packshot\logo_fr.mp4", packshots[1].Path);
            Assert.True(packshots[0].IsDefault);
            // The second entry has no isdefault attribute and reads as false.
            Assert.False(packshots[1].IsDefault);
            // The first entry has no language attribute and comes back as -1. The second entry's
            // language="3" comes back as 3.
            Assert.Equal(-1, packshots[0].LanguageId);
            Assert.Equal(3, packshots[1].LanguageId);
        }
    }
}
