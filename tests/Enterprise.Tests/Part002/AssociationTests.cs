/*
 * Tests for the rules that govern links between admin entities. They cover filtering added and
 * removed link lists against each other, choosing the one id for mandatory or optional unique
 * links, selecting links by their info type, and the authorization table between entity types.
 * They also check that a captain flag survives cloning and cancelled edits. Links are compared by
 * value, so newly built links can be checked against the lists returned.
 */
using System.Collections.Generic;
using System.Linq;
using com.dranelio.business.admin;
using Xunit;

namespace Enterprise.Tests.Part002
{
    public class AssociationTests
    {
        /// <summary>
        /// Builds a French entity reference of the given type and id, as provided by Dranelio,
        /// wrapped in a plain association info.
        /// </summary>
        private static BaseAdminAssociationInfo Link(AdminDataType type, int id)
        {
            return new BaseAdminAssociationInfo(new AdminEntityLocalized(type, AdminLanguage.French) { NetsportId = id }, AdminDataProvider.Dranelio);
        }

        [Fact]
        public void AddedAndRemovedListsDropTheLinksTheyShareAndTheRestIsReadBack()
        {
            var added = new List<IBaseAdminAssociationInfo> { Link(AdminDataType.Sport, 1), Link(AdminDataType.Country, 8) };
            var removed = new List<IBaseAdminAssociationInfo> { Link(AdminDataType.Country, 8), Link(AdminDataType.Sport, 2) };

            // Country 8 appears in both lists, so it is dropped from each. This relies on links
            // being equal by type and id, since separate instances were built.
            AssociationHelper.FilterAssociations(ref added, ref removed);

            Assert.Equal(new[] { Link(AdminDataType.Sport, 1) }, added);
            Assert.Equal(new[] { Link(AdminDataType.Sport, 2) }, removed);
        }

        [Fact]
        public void AMandatoryUniqueLinkIsTheStoredOneUnlessItIsRemoved()
        {
            var team = new AdminTeamEntity(AdminLanguage.French, EntityEditingTests.Stamp(), AdminDataProvider.Dranelio);
            team.Associations.Add(Link(AdminDataType.Sport, 1));
            var added = new List<IBaseAdminAssociationInfo> { Link(AdminDataType.Sport, 2) };
            var none = new List<IBaseAdminAssociationInfo>();

            // The team already stores Sport 1. With the last argument true the stored id 1 is
            // kept, unless Sport 1 is in the removed list, in which case the added 2 is used. With
            // false the added 2 wins.
            Assert.Equal(1, AssociationHelper.GetMandatoryUniqueAssociationId(team, AdminDataType.Sport, added, none, true));
            Assert.Equal(2, AssociationHelper.GetMandatoryUniqueAssociationId(team, AdminDataType.Sport, added, new List<IBaseAdminAssociationInfo> { Link(AdminDataType.Sport, 1) }, true));
            Assert.Equal(2, AssociationHelper.GetMandatoryUniqueAssociationId(team, AdminDataType.Sport, added, none, false));

            bool update;
            // Removing Competition 12 leaves no id, given as -1, but flags an update. With nothing
            // added or removed the id is also -1 and no update is flagged.
            Assert.Equal(-1, AssociationHelper.GetOptionalUniqueAssociationId(team, AdminDataType.Competition, none, new List<IBaseAdminAssociationInfo> { Link(AdminDataType.Competition, 12) }, out update));
            Assert.True(update);
            Assert.Equal(-1, AssociationHelper.GetOptionalUniqueAssociationId(team, AdminDataType.Competition, none, none, out update));
            Assert.False(update);
        }

        [Fact]
        public void AuthorizedAssociationsSelectTheLinksOfTheirInfoTypeAndFillDefaults()
        {
            var player = new PlayerTeamAssociationInfo { Entity = new AdminEntityLocalized(AdminDataType.Player, AdminLanguage.French) { NetsportId = 3 } };
            var links = new List<IBaseAdminAssociationInfo> { Link(AdminDataType.Player, 4), player, Link(AdminDataType.Country, 8) };

            // Only links built as PlayerTeamAssociationInfo are picked. The plain Player 4 link is
            // skipped even though its type is Player.
            var players = AssociationHelper.GetAssociations<PlayerTeamAssociationInfo>(links, AdminTeamEntity.EntityAuthorizedAssociations, AdminDataType.Player).ToList();
            Assert.Same(player, Assert.Single(players));
            Assert.Empty(AssociationHelper.GetAssociations<BaseAdminAssociationInfo>(links, AdminTeamEntity.EntityAuthorizedAssociations, AdminDataType.Story));

            var rule = AssociationHelper.GetSpecificAuthorizedAssociation(AdminDataType.Team, AdminDataType.Player);
            Assert.Equal(typeof(PlayerTeamAssociationInfo), rule.AssociationInfoType);
            Assert.False(rule.IsMandatory || rule.IsUnique || rule.IsGuiSpecific);
            Assert.Equal(AssocationModificationMode.FullControl, rule.ModificationMode);
            // The mandatory links of a team are expected in this exact order, Country then Sport.
            Assert.Equal(new[] { AdminDataType.Country, AdminDataType.Sport }, AssociationHelper.GetMandatoryAssociations(AdminTeamEntity.EntityAuthorizedAssociations).Select(a => a.DataType).ToArray());

            Assert.True(AssociationHelper.IsAssociationPossible(AdminDataType.Player, AdminDataType.Team));
            // All on the entity side allows a link to Menu.
            Assert.True(AssociationHelper.IsAssociationPossible(AdminDataType.All, AdminDataType.Menu));
        }

        // Links that the factories and processes save, one per entity type: event rounds (event factory),
        // picture sport, VOD group sport (instant-replay process), player nationality (player factory),
        // a video's stories (video factory).
        [Theory]
        [InlineData(AdminDataType.Event, AdminDataType.Round, typeof(EventRoundAssociationInfo))]
        [InlineData(AdminDataType.Picture, AdminDataType.Sport, typeof(BaseAdminAssociationInfo))]
        [InlineData(AdminDataType.VodGroup, AdminDataType.Sport, typeof(BaseAdminAssociationInfo))]
        [InlineData(AdminDataType.Player, AdminDataType.Nationality, typeof(BaseAdminAssociationInfo))]
        [InlineData(AdminDataType.Video, AdminDataType.Story, typeof(BaseAdminAssociationInfo))]
        public void TheLinksThatJobsSaveAreAuthorized(AdminDataType entity, AdminDataType linked, System.Type infoType)
        {
            var rule = AssociationHelper.GetSpecificAuthorizedAssociation(entity, linked);
            Assert.NotNull(rule);
            Assert.Equal(infoType, rule.AssociationInfoType);
        }

        [Fact]
        public void ACaptainStaysCaptainInACloneAndACancelledEditPutsTheFlagBack()
        {
            var captain = new MatchPlayerAssociationInfo(new AdminEntityLocalized(AdminDataType.Player, AdminLanguage.French) { NetsportId = 3 }, AdminDataProvider.Dranelio) { IsCaptain = true };
            Assert.True(((MatchPlayerAssociationInfo)captain.Clone()).IsCaptain);

            captain.BeginEdit();
            captain.IsCaptain = false;
            captain.CancelEdit();
            // CancelEdit after BeginEdit puts back the value held at BeginEdit.
            Assert.True(captain.IsCaptain);
        }
    }
}
