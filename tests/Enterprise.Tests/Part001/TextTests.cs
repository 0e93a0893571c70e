/*
 * Tests for the text library, which links known names inside free text and searches or replaces
 * several keywords at once. Search trees are built from SearchedReference rows, searched in a
 * LanguageMode, and turned into autolink markup or counted mentions. Keyword searches are run in
 * three SearchAndReplaceMode values. The older search-and-replace class is loaded from objects
 * through LoadSRData before SR runs over the text. Word-key folding, accent removal and the
 * high-resolution timer are also covered.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Threading;
using com.dranelio.text;
using Xunit;
using static com.dranelio.text.TextFactoryV2;

#pragma warning disable 618 // the older search and replace classes are marked obsolete

namespace Enterprise.Tests.Part001
{
    public class TextTests
    {
        /// <summary>
        /// Builds the shared tree of four references. The expected markup shows that the first
        /// argument becomes the id attribute, the second the type attribute and the third the
        /// searched keyword. "Paris" is also a prefix of "Paris Saint-Germain", so the tree must
        /// choose between them.
        /// </summary>
        private static TreeNode Tree(LanguageMode mode)
        {
            return BuildSearchTree(new[]
            {
                new SearchedReference(1, 10, "Paris", 1, "Paris FC"),
                new SearchedReference(2, 10, "Paris Saint-Germain", 1, "Paris Saint-Germain FC"),
                new SearchedReference(3, 20, "Lyon", 1, "Olympique Lyonnais"),
                new SearchedReference(4, 20, "Saint-Étienne", 1, "AS Saint-Étienne"),
            }, mode);
        }

        /// <summary>
        /// This one sentence holds each case the tests need. It has a long name that contains a
        /// short one, a lowercase "lyon", "Parisians" (which starts with a keyword), and
        /// "Saint-Etienne" written without the accent of the keyword "Saint-Étienne".
        /// </summary>
        private const string Article = "Paris Saint-Germain beat Lyon; lyon fans and Parisians left Paris, Saint-Etienne won.";

        [Fact]
        public void CreateAutolinksLinksWholeCapitalisedWordsPreferringTheLongest()
        {
            string text = CreateAutolinks(Article, LanguageMode.Latin, Tree(LanguageMode.Latin));

            // Several outcomes are expected here. "Paris Saint-Germain" is linked as id 2 rather
            // than "Paris" as id 1. "lyon" and the "Paris" inside "Parisians" stay plain. The
            // unaccented "Saint-Etienne" still links to id 4, and it keeps its own spelling in the
            // output.
            Assert.Equal(
                "<autolink type=\"10\" id=\"2\">Paris Saint-Germain</autolink> beat <autolink type=\"20\" id=\"3\">Lyon</autolink>;" +
                " lyon fans and Parisians left <autolink type=\"10\" id=\"1\">Paris</autolink>," +
                " <autolink type=\"20\" id=\"4\">Saint-Etienne</autolink> won.", text);
        }

        [Fact]
        public void CreateAutolinksLetsAPhraseReplaceEveryKeywordItSpans()
        {
            TreeNode tree = BuildSearchTree(new[]
            {
                new SearchedReference(1, 10, "Real", 1, "Real"),
                new SearchedReference(2, 10, "Madrid", 1, "Madrid"),
                new SearchedReference(3, 10, "Real Madrid Castilla", 1, "Real Madrid Castilla"),
            }, LanguageMode.Latin);

            // The phrase starts at the same word as "Real" and also covers "Madrid", so one link
            // with id 3 is expected and neither short keyword is linked.
            Assert.Equal("<autolink type=\"10\" id=\"3\">Real Madrid Castilla</autolink> won.",
                CreateAutolinks("Real Madrid Castilla won.", LanguageMode.Latin, tree));
        }

        [Fact]
        public void SearchWithoutUppercaseConstraintAlsoCountsLowercaseMentions()
        {
            TreeNode tree = Tree(LanguageMode.Latin);

            var strict = SearchAutolinks(Article, LanguageMode.Latin, tree).GetCount();
            var loose = Article.SearchAutolinksWithoutUppercaseConstraint(LanguageMode.Latin, tree).GetCount();

            // In the strict count only the capitalised "Lyon" counts for id 3. The loose search
            // below also counts "lyon", which gives 2.
            Assert.Equal(1, strict.Single(r => r.Id == 3).Count);
            ReferenceCount lyon = loose.Single(r => r.Id == 3);
            Assert.Equal(2, lyon.Count);
            // The context is taken from the article text around the first mention, with "..." at
            // both ends and a few words on either side.
            Assert.Equal("...Paris Saint-Germain beat Lyon; lyon fans and Parisians left...", lyon.GetContext(Article));
        }

        /// <summary>
        /// The indices are measured in the text below. Zinédine is at 0, its Zidane at 9, "Real
        /// Madrid" at 24, "real madrid" at 37 and the last Zidane at 50. First keeps only the first
        /// hit of each keyword, so 50 is dropped. Only AllCommon accepts the lowercase hit at 37.
        /// </summary>
        [Theory]
        [InlineData(SearchAndReplaceMode.All, "0:Zinédine Zidane|9:Zidane|24:Real Madrid|50:Zidane")]
        [InlineData(SearchAndReplaceMode.First, "0:Zinédine Zidane|9:Zidane|24:Real Madrid")]
        [InlineData(SearchAndReplaceMode.AllCommon, "0:Zinédine Zidane|9:Zidane|24:Real Madrid|37:real madrid|50:Zidane")]
        public void StringSearchFindsSeveralWordsAtOnce(SearchAndReplaceMode mode, string expected)
        {
            string text = "Zinédine Zidane coached Real Madrid; real madrid, Zidane.";
            var results = new StringSearchFactory().TextResearch(mode, LanguageMode.Latin, text,
                new[] { "Zinedine Zidane", "Zidane", "Real Madrid" }, null);

            // Cutting the matched text with the keyword's length only works because folding keeps
            // one character per character. "Zinedine Zidane" and "Zinédine Zidane" both have 15
            // characters.
            Assert.Equal(expected, string.Join("|", results.Select(r => r.Index + ":" + text.Substring(r.Index, r.Keyword.Length))));
        }

        [Fact]
        public void StringSearchFindFirstAndContainsAnyFoldTheTextLikeTheKeywords()
        {
            var search = new StringSearchFactory.StringSearch(SearchAndReplaceMode.All, LanguageMode.Latin) { Keywords = new[] { "Zinedine Zidane" } };

            // Only the text is accented here. Both calls must fold it the same way the keyword was
            // folded, or neither would match.
            Assert.True(search.ContainsAny("Zinédine Zidane coached."));
            Assert.Equal(0, search.FindFirst("Zinédine Zidane coached.").Index);
        }

        public class Player
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Club { get; set; }
        }

        /// <summary>
        /// Loads two players under the type "autolinks|player", with a match object whose Id is
        /// stored under "match". The expected props show the field spec turning into pl_id, club
        /// and name elements. The count asserted is the number of player rows loaded.
        /// </summary>
        private static string LoadAndReplace(string text, string mode, out StringBuilder links, int minWords = 1)
        {
            var players = new object[]
            {
                new Player { Id = 7, Name = "Zinedine Zidane", Club = "Madrid" },
                new Player { Id = 9, Name = "Ronaldo", Club = "Madrid" },
            };
            var match = new Player { Id = 1, Name = "Final" };
            var sr = new StringSRFactory.StringSearchAndReplace { SRMode = SearchAndReplaceMode.All, LngMode = LanguageMode.Latin };
            string[] words = new string[players.Length];
            var htWords = new Hashtable();
            var htReplace = new Hashtable();
            int count = sr.LoadSRData("autolinks|player", match, "Id:match", players, "pl_@Id|Name@Club:club|Name:name", ref words, ref htWords, ref htReplace, minWords);
            Assert.Equal(2, count);
            return sr.SR(text, words, htWords, htReplace, mode, out links);
        }

        [Fact]
        public void SearchAndReplaceFromLoadedPairsWritesAutolinks()
        {
            StringBuilder links;
            // With an empty mode the links are written inline and nothing is collected in links.
            // The lowercase "ronaldo" is left as it is.
            string text = LoadAndReplace("Goals by Ronaldo and Zinedine Zidane; ronaldo again.", "", out links);

            Assert.Equal("Goals by <autolink><id /><label>Ronaldo</label><type>player</type>" +
                         "<props><match>1</match><pl_id>9</pl_id><club>Madrid</club><name>Ronaldo</name></props></autolink> and " +
                         "<autolink><id /><label>Zinedine Zidane</label><type>player</type>" +
                         "<props><match>1</match><pl_id>7</pl_id><club>Madrid</club><name>Zinedine Zidane</name></props></autolink>; ronaldo again.", text);
            Assert.Equal("", links.ToString());
        }

        [Fact]
        public void SearchAndReplaceInXmlLinksModeNumbersThePlaceholders()
        {
            StringBuilder links;
            // In this mode each link in the text becomes a numbered placeholder in order of
            // appearance. The full autolink elements, with the placeholder as their id, are joined
            // by commas in links.
            string text = LoadAndReplace("Ronaldo and Zinedine Zidane.", "XMLLINKS@L@,", out links);

            Assert.Equal("!L1¡ and !L2¡.", text);
            Assert.Equal("<autolink><id>!L1¡</id><label>Ronaldo</label><type>player</type>" +
                         "<props><match>1</match><pl_id>9</pl_id><club>Madrid</club><name>Ronaldo</name></props></autolink>," +
                         "<autolink><id>!L2¡</id><label>Zinedine Zidane</label><type>player</type>" +
                         "<props><match>1</match><pl_id>7</pl_id><club>Madrid</club><name>Zinedine Zidane</name></props></autolink>", links.ToString());
        }

        [Fact]
        public void SearchAndReplaceLeavesNamesShorterThanTheMinimumWordCount()
        {
            StringBuilder links;
            // With a minimum of two words, the one-word "Ronaldo" stays plain. Numbering counts
            // only replaced names, so Zinedine Zidane gets !L1¡.
            string text = LoadAndReplace("Ronaldo and Zinedine Zidane.", "XMLLINKS@L", out links, 2);

            Assert.Equal("Ronaldo and !L1¡.", text);
            Assert.Contains("<label>Zinedine Zidane</label>", links.ToString());
        }

        [Fact]
        public void LoadSRDataWithoutReferenceKeepsASingleExtraField()
        {
            var sr = new StringSRFactory.StringSearchAndReplace { SRMode = SearchAndReplaceMode.All, LngMode = LanguageMode.Latin };
            string[] words = new string[1];
            var htWords = new Hashtable();
            var htReplace = new Hashtable();
            sr.LoadSRData("autolinks|player", null, null, new object[] { new Player { Id = 9, Name = "Ronaldo", Club = "Madrid" } },
                "pl_@Id|Name@Club:club", ref words, ref htWords, ref htReplace, 1);

            // With no match object and no reference field, the props hold no match element, only
            // pl_id and club.
            Assert.Contains("<props><pl_id>9</pl_id><club>Madrid</club></props>", (string)htReplace["Ronaldo"]);
        }

        [Theory]
        [InlineData("Élève à côté, Ñandú", LanguageMode.Latin, "eleve a cote, nandu")]
        [InlineData("Élève", LanguageMode.International, "élève")]
        [InlineData("Élève", LanguageMode.Chinese, "Élève")]
        public void WordKeysFoldCaseAndAccentsPerLanguageMode(string input, LanguageMode mode, string expected)
        {
            // Latin drops both case and accents, so Ñ becomes n. International lowers case but
            // keeps the accents, and Chinese leaves the input untouched.
            Assert.Equal(expected, Misc.GetWordKey(input, mode));
        }

        [Fact]
        public void AccentRemovalKeepsOneCharPerChar()
        {
            // A letter with no Latin base, such as Ж, becomes "?" rather than being dropped, so
            // the output stays as long as the input.
            Assert.Equal("Eleve a cote ?", Misc.sSuppressAccents("Élève à côté Ж"));
        }

        [Fact]
        public void HiPerfTimerMeasuresElapsedSeconds()
        {
            var timer = new Misc.HiPerfTimer();
            timer.Start();
            Thread.Sleep(100);
            timer.Stop();
            // Duration is in seconds. The range allows slightly under the 0.1 s slept and a slow,
            // busy machine above it.
            Assert.InRange(timer.Duration, 0.09, 5.0);
        }
    }
}
