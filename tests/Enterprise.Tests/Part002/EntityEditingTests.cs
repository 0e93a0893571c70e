/*
 * Checks the editing behaviour of admin and live entities. Each theory case builds a fresh entity
 * through a factory delegate, sets one property twice by reflection and expects a single change
 * notification carrying that property's name. The remaining facts check three things: constructor
 * and setter guards; that Clone gives copies whose references, keywords, associations, stamps and
 * output maps can change without touching the source; and that a list entity without a description
 * survives a DataContractSerializer round trip. Stamp supplies the modification stamp several
 * constructors require.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using Xunit;

namespace Enterprise.Tests.Part002
{
    public class EntityEditingTests
    {
        /// <summary>
        /// Builds a new stamp on each call, so no two entities share one, and uses a fixed date so
        /// the stamp does not depend on the clock.
        /// </summary>
        internal static AdminUserDate Stamp()
        {
            return new AdminUserDate(new AdminUserContactable(), new DateTime(2020, 1, 1));
        }

        /// <summary>
        /// Each row holds a factory, a property name and a value. A factory is passed rather than
        /// an instance so every case starts from a new entity; the family delegate is reused for
        /// four rows because each call builds a new one. A boxed nullable with a value is a boxed
        /// int or bool, which reflection assigns to the nullable property.
        /// </summary>
        public static IEnumerable<object[]> Edits()
        {
            Func<INotifyPropertyChanged> family = () => new AdminPlayerFamilyEntity(AdminLanguage.French, Stamp(), AdminDataProvider.Dranelio);
            yield return new object[] { (Func<INotifyPropertyChanged>)(() => new AdminEntityLocalized(AdminDataType.Team, AdminLanguage.French)), "LocalizedName", "Lyon" };
            yield return new object[] { family, "ExLblChoiceID", 5 };
            yield return new object[] { family, "ExLblTeaserID", 7 };
            yield return new object[] { family, "ExLblTitleID", 6 };
            // The same array instance is used for both sets, so the second set sees an equal value
            // even under a reference comparison.
            yield return new object[] { family, "ChangedPrdDefaults", new AdminPlayerFamilyEntity.pfmCnt[0] };
            yield return new object[] { (Func<INotifyPropertyChanged>)(() => new AdminUserEntity(AdminLanguage.French, Stamp(), AdminDataProvider.Dranelio)), "DenyVpnAccess", (bool?)true };
            yield return new object[] { (Func<INotifyPropertyChanged>)(() => new AdminLiveCoverageGroupEntity(AdminLanguage.French, Stamp(), AdminDataProvider.Dranelio)), "SlotID", 3 };
            yield return new object[] { (Func<INotifyPropertyChanged>)(() => new AdminLiveComment()), "ActionId", (int?)4 };
            yield return new object[] { (Func<INotifyPropertyChanged>)(() => new VideoPlaylistItem()), "Uri", "http://localhost/v" };
        }

        /// <summary>
        /// The list must hold the property name exactly once. That shows the setter raises for no
        /// other property and does not raise again for an unchanged value. Reading the value back
        /// also checks that the setter stored what it was given.
        /// </summary>
        [Theory]
        [MemberData(nameof(Edits))]
        public void SettingAPropertyRaisesItsOwnNameOnceAndTheSameValueAgainRaisesNothing(Func<INotifyPropertyChanged> make, string property, object value)
        {
            var entity = make();
            var raised = new List<string>();
            entity.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            var info = entity.GetType().GetProperty(property);

            // The first set changes the value and must raise; the second repeats it and must not.
            info.SetValue(entity, value, null);
            info.SetValue(entity, value, null);

            Assert.Equal(new[] { property }, raised);
            Assert.Equal(value, info.GetValue(entity, null));
        }

        [Fact]
        public void ALocalizedEntityRefusesNotSetAndASearchableRefusesANullStamp()
        {
            var entity = new AdminEntityLocalized(AdminDataType.Sport, AdminLanguage.French);
            // A rejected language leaves the previous one in place, which the next assert checks.
            Assert.Throws<ArgumentOutOfRangeException>(() => entity.Language = AdminLanguage.NotSet);
            Assert.Equal(AdminLanguage.French, entity.Language);
            // The null stamp is rejected in the constructor itself, before any object exists.
            Assert.Throws<ArgumentNullException>(() => new AdminPictureSearchable(AdminLanguage.French, null));
            Assert.Throws<ArgumentOutOfRangeException>(() => new AdminEntityReference(AdminDataType.All));
        }

        /// <summary>
        /// The copy's associated entity, keyword list and modification info are separate objects,
        /// yet its association compares equal to the source one, so association equality does not
        /// rest on reference identity.
        /// </summary>
        [Fact]
        public void CloningCopiesReferencesAndEntitiesIntoDistinctObjects()
        {
            var reference = new AdminEntityReference(AdminDataType.Team) { NetsportId = 42 };
            var referenceCopy = (AdminEntityReference)reference.Clone();
            Assert.NotSame(reference, referenceCopy);
            Assert.Equal(AdminDataType.Team, referenceCopy.DataType);
            Assert.Equal(42, referenceCopy.NetsportId);
            referenceCopy.NetsportId = 43;
            Assert.Equal(42, reference.NetsportId);

            var team = new AdminTeamEntity(AdminLanguage.French, Stamp(), AdminDataProvider.Dranelio) { NetsportId = 5, LocalizedName = "Lyon" };
            team.Keywords.Add(new AdminKeyword("football"));
            team.Associations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Sport, AdminLanguage.French) { NetsportId = 1 }, AdminDataProvider.Dranelio));

            var copy = (AdminTeamEntity)team.Clone();

            Assert.NotSame(team, copy);
            Assert.Equal(5, copy.NetsportId);
            Assert.Equal("Lyon", copy.LocalizedName);
            Assert.Equal(AdminLanguage.French, copy.Language);
            Assert.Equal("football", Assert.Single(copy.Keywords).Value);
            Assert.Equal(team.Associations[0], Assert.Single(copy.Associations));
            Assert.NotSame(team.Associations[0].Entity, copy.Associations[0].Entity);
            Assert.NotSame(team.ModificationInfo, copy.ModificationInfo);

            // Each change targets a different level: a scalar, the keyword list and the nested
            // associated entity. The asserts after them show the source kept its values at every
            // level.
            copy.LocalizedName = "Lens";
            copy.Keywords.Add(new AdminKeyword("rugby"));
            copy.Associations[0].Entity.NetsportId = 2;
            Assert.Equal("Lyon", team.LocalizedName);
            Assert.Single(team.Keywords);
            Assert.Equal(1, team.Associations[0].Entity.NetsportId);
        }

        /// <summary>
        /// Outputs maps key 1 to 2. Overwriting the copy's entry must leave the source's entry at
        /// 2, which shows the map itself is copied.
        /// </summary>
        [Fact]
        public void CloningALiveCoverageGroupCopiesItsOutputsIntoADistinctObject()
        {
            var group = new AdminLiveCoverageGroupEntity(AdminLanguage.French, Stamp(), AdminDataProvider.Dranelio);
            group.Outputs.Add(1, 2);

            var copy = (AdminLiveCoverageGroupEntity)group.Clone();

            Assert.NotSame(group, copy);
            Assert.Equal(2, copy.Outputs[1]);
            copy.Outputs[1] = 3;
            Assert.Equal(2, group.Outputs[1]);
        }

        /// <summary>
        /// Only Name is set, so Description keeps its initial state, and it must come back null
        /// after the round trip.
        /// </summary>
        [Fact]
        public void ANewListWithoutDescriptionSurvivesADataContractRoundTrip()
        {
            var list = new AdminListEntity(AdminLanguage.French, Stamp(), AdminDataProvider.Dranelio) { Name = "Top 10" };
            var serializer = new DataContractSerializer(typeof(AdminListEntity));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, list);
            // Rewinds the stream so ReadObject starts at the beginning of the written document.
            stream.Position = 0;

            var copy = (AdminListEntity)serializer.ReadObject(stream);

            Assert.Equal("Top 10", copy.Name);
            Assert.Null(copy.Description);
        }
    }
}
