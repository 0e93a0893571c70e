/*
 * Tests for the localised admin types. A label carries one translation for each real language and
 * can back up and restore them. Localised entity references compare by type, id and language only.
 * Search criteria report their data type, language and stamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dranelio.business.admin;
using Xunit;

namespace Enterprise.Tests.Part002
{
    public class LocalizationAndSearchTests
    {
        [Fact]
        public void ALabelHasOneNamePerLanguageAndALanguageWithoutTextGivesNullUntilRestored()
        {
            var label = new AdminLabelEntity(AdminLanguage.French, EntityEditingTests.Stamp(), AdminDataProvider.Dranelio);
            // Every language except NotSet and All is expected, in enum order, so adding a
            // language to the enum adds a translation slot.
            var languages = Enum.GetValues(typeof(AdminLanguage)).Cast<AdminLanguage>().Where(l => l != AdminLanguage.NotSet && l != AdminLanguage.All);
            Assert.Equal(languages, label.TranslatedNetsportLabels.Select(t => t.AdmLanguage));

            label.TranslatedNetsportLabels.Single(t => t.AdmLanguage == AdminLanguage.French).LabelTranslation = "Ligue des champions";
            // The backup is taken after French is set, so the later "Coupe" is what RestoreBackup
            // must undo.
            label.CreateBackup();
            label.TranslatedNetsportLabels.Single(t => t.AdmLanguage == AdminLanguage.French).LabelTranslation = "Coupe";

            // A language that was never given a text reads as null, not as an empty string.
            Assert.Null(label.TranslatedNetsportLabels.Single(t => t.AdmLanguage == AdminLanguage.German).LabelTranslation);

            label.RestoreBackup();
            Assert.Equal("Ligue des champions", label.TranslatedNetsportLabels.Single(t => t.AdmLanguage == AdminLanguage.French).LabelTranslation);
        }

        [Fact]
        public void LocalizedEntitiesAreEqualPerTypeIdAndLanguageWhateverTheirName()
        {
            var french = new AdminEntityLocalized(AdminDataType.Team, AdminLanguage.French) { NetsportId = 5, LocalizedName = "Allemagne" };
            var frenchOtherName = new AdminEntityLocalized(AdminDataType.Team, AdminLanguage.French) { NetsportId = 5, LocalizedName = "RFA" };
            var german = new AdminEntityLocalized(AdminDataType.Team, AdminLanguage.German) { NetsportId = 5, LocalizedName = "Deutschland" };

            Assert.Equal(french, frenchOtherName);
            // The hash codes must match as well as the equality, or equal references would land in
            // different buckets of a dictionary or set.
            Assert.Equal(french.GetHashCode(), frenchOtherName.GetHashCode());
            Assert.NotEqual(french, german);
        }

        /// <summary>
        /// Each row pairs a criteria object with the data type it should report. New searchable
        /// types are added here.
        /// </summary>
        public static IEnumerable<object[]> Searchables()
        {
            var stamp = EntityEditingTests.Stamp();
            yield return new object[] { new AdminPictureSearchable(AdminLanguage.French, stamp), AdminDataType.Picture };
        }

        [Theory]
        [MemberData(nameof(Searchables))]
        public void SearchCriteriaExposeTheirTypeLanguageAndStamp(IAdminSearchable criteria, AdminDataType type)
        {
            Assert.Equal(type, criteria.DataType);
            Assert.Equal(AdminLanguage.French, criteria.Language);
            // Expects the date of the shared stamp from EntityEditingTests.Stamp.
            Assert.Equal(new DateTime(2020, 1, 1), criteria.ModificationInfo.Date);
            Assert.Equal(AdminEntityReference.INT_NOT_SET, criteria.NetsportId);
        }
    }
}
