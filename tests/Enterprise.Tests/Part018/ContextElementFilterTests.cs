using com.dranelio.enums;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.component.filter;
using Xunit;

namespace Enterprise.Tests.Part018
{
    public class ContextElementFilterTests
    {
        // The context list of the search and entity windows keeps an element when the filter text
        // names its id, a part of its type name, or every word of its name.
        [Theory]
        [InlineData("12", 12, TypeNu.Team, "Lyon", true)]
        [InlineData("12", 13, TypeNu.Team, "Lyon", false)]
        [InlineData("compet", 5, TypeNu.Competition, "Ligue 1", true)]
        [InlineData("ligue 1", 5, TypeNu.Competition, "Ligue 1 1999", true)]
        [InlineData("ligue 2", 5, TypeNu.Competition, "Ligue 1 1999", false)]
        public void Keeps_an_element_whose_id_type_or_name_matches(string text, int id, TypeNu type, string name, bool kept)
        {
            var filter = new OxygenContextElementFilter();
            filter.Parse(text);

            Assert.Equal(kept, filter.FilterCallback(new OxygenAdminContextElement { Id = id, Type = type, Name = name }));
        }

        [Fact]
        public void A_new_text_that_is_no_number_drops_the_previous_id()
        {
            var filter = new OxygenContextElementFilter();
            filter.Parse("12");
            filter.Parse("zzz");

            Assert.False(filter.FilterCallback(new OxygenAdminContextElement { Id = 12, Type = TypeNu.Team, Name = "Lyon" }));
            Assert.False(filter.FilterCallback("12"));
        }
    }
}
