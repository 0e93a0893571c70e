/*
 * Finds keyword matches in a text with an Aho-Corasick style automaton and wraps the chosen
 * matches in autolink tags. BuildSearchTree turns SearchedReference patterns into a trie of
 * TreeNode objects, then adds failure links and merged results. doSearchAutolinks walks that tree
 * one character at a time, keeps the best match ending at each position, resolves overlaps, and
 * gathers matches in a ReferenceOccurenceCollection grouped by Id and TypeNu. CreateAutolinks then
 * takes one top-priority occurrence per reference, sorted by position, and ReplaceAutolinks
 * inserts tags into the original text; the search only reads the tree.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace com.dranelio.text
{
    /// <summary>
    /// Recherche de mots clés dans un texte.
    /// Transforme les mots clés trouvés en autolinks.
    /// </summary>
    public static class TextFactoryV2
    {

        #region Public methods

        /// <summary>
        /// The uppercase constraint is on, and each (Id, TypeNu) gets at most one link, placed at
        /// its chosen occurrence, so a keyword that repeats is linked once. With a null tree the
        /// collection is empty and the text comes back unchanged.
        /// </summary>
        public static string CreateAutolinks(string textIn, LanguageMode languageMode, TreeNode tree)
        {
            ReferenceOccurenceCollection occurenceCollection = SearchAutolinks(textIn, languageMode, tree);
            var textOut = ReplaceAutolinks(textIn, occurenceCollection.GetSortedTopPriorityOccurence());
            return textOut;
        }

        /// <summary>
        /// Declared as an extension method on string. It runs the same search as SearchAutolinks,
        /// except that a non-Chinese match may start with a lowercase letter.
        /// </summary>
        public static ReferenceOccurenceCollection SearchAutolinksWithoutUppercaseConstraint(this string textIn,
                                                                         LanguageMode languageMode, TreeNode tree)
        {
            return doSearchAutolinks(textIn, languageMode, tree, false);
        }

        /// <summary>
        /// A non-Chinese match counts only when its first character is uppercase, checked with
        /// Char.IsUpper on the unnormalized text.
        /// </summary>
        public static ReferenceOccurenceCollection SearchAutolinks(string textIn, LanguageMode languageMode, TreeNode tree)
        {
            return doSearchAutolinks(textIn, languageMode, tree, true);
        }

        /// <summary>
        /// В дереве происходит поиск вхождений слов и словосочетаний из keywords в textIn.
        /// Полученные результаты возвращаются в отдельной коллекции (ReferenceOccurenceCollection).
        /// </summary>
        /// <param name="textIn">Текст, в котором происходит поиск.</param>
        /// <param name="languageMode">Режим поиска.</param>
        private static ReferenceOccurenceCollection doSearchAutolinks(string textIn, LanguageMode languageMode, TreeNode tree, bool enforceUppercase)
        {
            var occurences = new ReferenceOccurenceCollection();
            // A null tree yields an empty collection without reading textIn.
            if (tree != null)
            {
                // The replacement swaps one char for one char, so indexes found in text stay valid
                // positions in textIn, which ReplaceAutolinks later cuts using those positions.
                var text = textIn.Replace('\u00A0', ' '); // non breaking space

                String delim = "\u0001";

                // currentNode is the automaton state: the node for the longest suffix of the text
                // read so far that is also a prefix of some key.
                var currentNode = tree;

                int textId = 0;
                var isChinese = languageMode == LanguageMode.Chinese;
                var isLatin = languageMode == LanguageMode.Latin;
                var isInternational = languageMode == LanguageMode.International;

                // doneOccurences holds pending matches, in order of end position, that a longer
                // overlapping match may still displace. lastOccurence is the best match ending at
                // the current character and is cleared after each character.
                List<ReferenceOccurence> doneOccurences = new List<ReferenceOccurence>();
                ReferenceOccurence lastOccurence = null;

                for (; textId < text.Length; textId++)
                {
                    TreeNode nextNode = null;

                    // This is the failure walk: try the character at the current node, and fall
                    // back along Failure links until a transition exists or the root is reached.
                    // The root test comes after the lookup, so the root also gets one try. The
                    // root's Failure points to itself, so without the break the loop would never
                    // end.
                    while (nextNode == null)
                    {
                        // Before lookup, the character goes through the Misc conversion chosen by
                        // languageMode, because BuildSearchTree keyed transitions by
                        // Misc.GetWordKey for a language mode. Search and build should use the
                        // same LanguageMode.
                        char lowerChar = text[textId];

                        if (isLatin)
                        {
                            lowerChar = Misc.cCharToLowerUnaccentued(lowerChar);
                        }
                        else if (isChinese)
                        {
                            lowerChar = Misc.cCharToUtf8(lowerChar);
                        }
                        else if (isInternational)
                        {
                            lowerChar = Misc.cCharToUtf8(lowerChar);
                            lowerChar = Misc.cCharToLower(lowerChar);
                        }
                        else
                        {
                            lowerChar = Misc.cCharToLower(lowerChar);
                        }

                        nextNode = currentNode.GetTransition(lowerChar);


                        if (currentNode == tree)
                        {
                            break;
                        }

                        if (nextNode == null)
                        {
                            currentNode = currentNode.Failure;
                        }
                    }



                    // nextNode is null only when the root itself has no transition for this
                    // character.
                    if (nextNode != null)
                    {
                        currentNode = nextNode;
                    }
                    else if (doneOccurences.Count > 0)
                    {
                        // At the root with no transition, no partial match spans this character,
                        // so any later match starts after it and cannot overlap the pending ones.
                        // They are committed now.
                        foreach (var occurence in doneOccurences)
                        {
                            occurences.Add(occurence);
                        }
                        doneOccurences.Clear();
                    }

                    // Results lists every pattern ending at this state, including those merged
                    // from failure nodes, so the state for "new york" also reports "york".
                    foreach (SearchedReference reference in currentNode.Results)
                    {
                        bool beginSeparator = false;
                        bool endSeparator = false;
                        bool isUpper = false;

                        // This is the start index of the match in text, taking the pattern length
                        // as the length of its key path. Example: "Paris" ending at textId 11
                        // gives begin 7.
                        int begin = textId - reference.Pattern.Length + 1;
                        if (begin < text.Length)
                        {
                            // For Chinese, boundary and case checks are skipped, so every pattern
                            // ending here is a candidate.
                            if (isChinese)
                            {
                                beginSeparator = true;
                                endSeparator = true;
                                isUpper = true;
                            }
                            else
                            {
                                // Otherwise a match must be a whole word: it must start the text
                                // or follow a separator, and it must end the text or be followed
                                // by one.
                                beginSeparator = begin == 0;

                                if (!beginSeparator)
                                {
                                    beginSeparator = isWordSeparator(text[begin - 1], delim);
                                }

                                endSeparator = textId + 1 == text.Length;
                                if (!endSeparator)
                                {
                                    endSeparator = isWordSeparator(text[textId + 1], delim);
                                }

                                isUpper = !enforceUppercase || Char.IsUpper(text, begin);
                            }

                            if (beginSeparator)
                            {
                                if (endSeparator)
                                {
                                    if (isUpper)
                                    {
                                        // Among matches ending at textId, this keeps the greatest
                                        // by SearchedReference.CompareTo: the longer pattern
                                        // first, then the lower Priority number. Example: at the
                                        // end of "New York", "New York" (8 chars) beats "York"
                                        // (4).
                                        if (lastOccurence == null || reference.CompareTo(lastOccurence) > 0)
                                        {
                                            lastOccurence = new ReferenceOccurence(reference, begin);
                                        }
                                    }
                                }
                            }
                        }



                    }

                    // Pending matches are ordered by End, so walking back from the last one visits
                    // exactly those whose End reaches lastOccurencePos.
                    if (lastOccurence != null)
                    {
                        int lastOccurencePos = lastOccurence.Position;
                        bool inTheMiddle = true;

                        if (doneOccurences.Count > 0)
                        {
                            // Example: pending "New York" at 0..7 and new "York City" at 4..12
                            // overlap because 4 <= 7. Since 9 > 8, "New York" is removed and "York
                            // City" is added; a shorter newcomer would be dropped instead.
                            int firstOverlap = doneOccurences.Count;
                            // Overlap with pending matches: the longer one replaces all of them,
                            // otherwise the new match is dropped. With equal lengths the earlier
                            // one wins.
                            while (firstOverlap > 0 && lastOccurencePos <= doneOccurences[firstOverlap - 1].End)
                            {
                                ReferenceOccurence previous = doneOccurences[firstOverlap - 1];
                                if (lastOccurence.Pattern.Length <= previous.Pattern.Length)
                                {
                                    inTheMiddle = false;
                                }
                                firstOverlap--;
                            }
                            if (inTheMiddle)
                            {
                                // This removes every pending match from the first overlapping one
                                // to the end, all of them shorter than the new match.
                                doneOccurences.RemoveRange(firstOverlap, doneOccurences.Count - firstOverlap);
                            }
                        }

                        if (inTheMiddle)
                        {
                            doneOccurences.Add(lastOccurence);
                        }

                        lastOccurence = null;
                    }
                }

                // Matches still pending at the end of the text are committed here.
                foreach (var occurence in doneOccurences)
                {
                    occurences.Add(occurence);
                }
            }
            return occurences;
        }

        /// <summary>
        /// \W matches one character that is not a regex word character (letters, digits, underscore
        /// and similar), so whitespace and punctuation act as word separators.
        /// </summary>
        private static readonly Regex wordRegex = new Regex(@"\W", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Expects occurrences sorted by Position and not overlapping, as
        /// GetSortedTopPriorityOccurence returns them; an overlap would give Substring a negative
        /// length.
        /// </summary>
        private static string ReplaceAutolinks(string textIn, List<ReferenceOccurence> occurences)
        {
            var textOut = new StringBuilder();
            var firstCopyPosition = 0;
            foreach (ReferenceOccurence occurence in occurences)
            {
                // Copies the untouched text since the previous match. The matched text is taken
                // from textIn, so it keeps its original case and non-breaking spaces.
                textOut.Append(textIn.Substring(firstCopyPosition, occurence.Position - firstCopyPosition));
                var matchingStr = textIn.Substring(occurence.Position, occurence.Pattern.Length);
                textOut.Append("<autolink type=\"");
                textOut.Append(occurence.TypeNu.ToString());
                textOut.Append("\" id=\"");
                textOut.Append(occurence.Id.ToString());
                textOut.Append("\">");
                textOut.Append(matchingStr);
                textOut.Append("</autolink>");
                firstCopyPosition = occurence.Position + occurence.Pattern.Length;
            }
            // Appends the tail after the last match; with an empty list the whole text is copied.
            textOut.Append(textIn.Substring(firstCopyPosition));
            return textOut.ToString();
        }

        /// <summary>
        /// Builds the trie first, then adds failure links breadth-first.
        /// </summary>
        public static TreeNode BuildSearchTree(IEnumerable<SearchedReference> keywords, LanguageMode searchLanguageMode)
        {
            var tree = new TreeNode(null, ' ');
            TreeNode second;
            foreach (SearchedReference reference in keywords)
            {
                var node = tree;
                // Null references are skipped.
                if (reference != null)
                {
                    var wordKey = Misc.GetWordKey(reference.Pattern, searchLanguageMode);
                    foreach (var key in wordKey)
                    {
                        // Shared prefixes reuse existing nodes. The lookup must come before
                        // AddTransition, which throws on a duplicate char key.
                        second = node.GetTransition(key);

                        if (second == null)
                        {
                            second = new TreeNode(node, key);
                            node.AddTransition(second);
                        }

                        node = second;
                    }
                    // AddResult ignores a reference equal to one already stored, so duplicate
                    // keywords end as one result.
                    node.AddResult(reference);
                }
            }

            var queue = new List<TreeNode>();
            // First-level nodes fail to the root, and their children seed the breadth-first queue.
            foreach (var node in tree.Transitions.Values)
            {
                node.Failure = tree;

                foreach (var child in node.Transitions.Values)
                {
                    queue.Add(child);
                }
            }

            // Going level by level means a node's failure target, which is always shallower, is
            // complete, including its merged Results, before the node uses it.
            while (queue.Count != 0)
            {
                var nextLevel = new List<TreeNode>();
                foreach (var node in queue)
                {
                    // Follows the parent's failure chain to the deepest node that has a transition
                    // on the same char. The root's Failure is still null here, so the chain ends
                    // after the root instead of looping; this is why root.Failure is set only at
                    // the end.
                    var f = node.Parent.Failure;
                    var key = node.Char;
                    while (f != null && !f.ContainsTransition(key))
                    {
                        f = f.Failure;
                    }
                    if (f == null)
                    {
                        node.Failure = tree;
                    }
                    else
                    {
                        node.Failure = f.GetTransition(key);
                        // Merges outputs: the node inherits the patterns ending at its failure
                        // node, for example "york" into the node for "new york".
                        foreach (var result in node.Failure.Results)
                        {
                            node.AddResult(result);
                        }
                    }
                    foreach (var child in node.Transitions.Values)
                    {
                        nextLevel.Add(child);
                    }
                }

                queue = nextLevel;
            }

            // The search loop depends on the root failing to itself and breaks out there.
            tree.Failure = tree;
            return tree;
        }

        #endregion


        #region Private methods

        

        private static bool isWordSeparator(char c, String delim)
        {
            return (!c.Equals(delim) && !c.Equals('\0'.ToString()) && wordRegex.IsMatch(c.ToString()));
        }

        #endregion


        #region Public Members

        /// <summary>
        /// Identifies a link target. Equality and hash use only Id and TypeNu, so occurrences of
        /// different patterns for the same target share one group in ReferenceOccurenceCollection.
        /// </summary>
        public class Reference
        {
            public int Id { get; private set; }
            public int TypeNu { get; private set; }
            public Reference(int id, int typeNu)
            {
                Id = id;
                TypeNu = typeNu;
            }

            public Reference(Reference other) : this(other.Id, other.TypeNu) { }

            #region Overrides

            /// <summary>
            /// The as cast gives null for other types, and Equals(Reference) treats null as
            /// unequal.
            /// </summary>
            public override bool Equals(Object obj)
            {
                // If parameter is null return false.
                Reference other = obj as Reference;
                return Equals(other);
            }

            public bool Equals(Reference other)
            {
                return other != null && (other.Id == Id && other.TypeNu == TypeNu);
            }

            public override int GetHashCode()
            {
                return 13 * Id.GetHashCode() + 7 * TypeNu.GetHashCode();
            }
            #endregion
        }

        /// <summary>
        /// A keyword to search for: Pattern is its text, and a lower Priority number is preferred.
        /// </summary>
        public class SearchedReference : Reference, IComparable<SearchedReference>
        {
            public string Pattern { get; private set; }
            public string FullName { get; private set; }
            public int Priority { get; private set; }

            public SearchedReference(int id, int typeNu, string pattern, int priority, String fullName)
                : base(id, typeNu)
            {
                Pattern = pattern;
                Priority = priority;
                FullName = fullName;
            }

            public SearchedReference(SearchedReference other) : base(other.Id, other.TypeNu)
            {
                Pattern = other.Pattern;
                FullName = other.FullName;
                Priority = other.Priority;
            }

            #region Overrides

            public override bool Equals(Object obj)
            {
                SearchedReference other = obj as SearchedReference;
                return Equals(other);
            }

            /// <summary>
            /// Equality adds Pattern, compared ignoring case, and Priority to Id and TypeNu.
            /// TreeNode.AddResult relies on it to drop duplicates.
            /// </summary>
            public bool Equals(SearchedReference other)
            {
                return other != null && base.Equals(other) && (other.Pattern.Equals(Pattern, StringComparison.OrdinalIgnoreCase) && other.Priority == Priority);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode() + 7 * Pattern.GetHashCode() + 7 * Priority.GetHashCode();
            }

            #endregion

            /// <summary>
            /// A positive result means this reference is preferred. Example: same-length patterns
            /// with priorities 1 and 3 give -1 * 1.CompareTo(3) = 1, so priority 1 ranks higher.
            /// Null ranks lowest.
            /// </summary>
            public int CompareTo(SearchedReference other)
            {
                if (other == null) return 1;

                // If the Pattern lengths are equal, compare by Priority.
                var result = Pattern.Length.CompareTo(other.Pattern.Length);
                if (result == 0)
                {
                    result = -1 * Priority.CompareTo(other.Priority);
                }
                return result;
            }
        }

        /// <summary>
        /// A match at Position, the start index in the searched text. End is the inclusive last
        /// index; for example, Position 7 with length 5 gives End 11.
        /// </summary>
        public class ReferenceOccurence : SearchedReference, IComparable<ReferenceOccurence>
        {
            public int Position { get; private set; }
            public int End { get { return Pattern != null ? Position + Pattern.Length - 1 : Position; } }

            public ReferenceOccurence(SearchedReference reference, int position): base(reference)
            {
                Position = position;
            }

            /// <summary>
            /// Orders by start position; List.Sort in GetSortedTopPriorityOccurence uses this
            /// ordering.
            /// </summary>
            public int CompareTo(ReferenceOccurence other)
            {
                if (other == null) return -1;
                return Position.CompareTo(other.Position);
            }
        }

        /// <summary>
        /// Pairs a chosen occurrence with the number of occurrences its reference had.
        /// </summary>
        public class ReferenceCount : ReferenceOccurence
        {
            public int Count { set; get; }
            public ReferenceCount(ReferenceOccurence other, int count) : base(other, other.Position) { Count = count; }

            /// <summary>
            /// Returns a snippet with up to 30 characters on each side, clamped to the text bounds.
            /// Example: Position 50, End 54 and a 70-char text give newBegin 20 and newEnd 69, so
            /// 50 characters sit between the ellipses. Position must lie within inputText.
            /// </summary>
            public string GetContext(string inputText)
            {
                var newBegin = Math.Max(0, Position - 30);
                var newEnd = Math.Min(inputText.Length - 1, End + 30);
                return "..." + inputText.Substring(newBegin, newEnd - newBegin + 1) + "...";
            }
        }

        public class ReferenceOccurenceCollection
        {
            private Dictionary<Reference, List<ReferenceOccurence>> Collection { set; get; }

            public ReferenceOccurenceCollection()
            {
                Collection = new Dictionary<Reference, List<ReferenceOccurence>>();
            }

            public bool Add(ReferenceOccurence occurence)
            {
                // Copies into a plain Reference key so the dictionary compares only Id and TypeNu.
                // Using the occurrence itself would invoke SearchedReference equality and split
                // groups by pattern and priority. Both branches return true.
                var referenceId = new Reference(occurence);
                List<ReferenceOccurence> references;
                if (!Collection.TryGetValue(referenceId, out references))
                {
                    references = new List<ReferenceOccurence> {occurence};
                    Collection[referenceId] = references;
                    return true;
                }

                references.Add(occurence );
                return true;
            }

            /// <summary>
            /// Returns one occurrence per reference, sorted by Position.
            /// </summary>
            public List<ReferenceOccurence> GetSortedTopPriorityOccurence()
            {
                var occurence = new List<ReferenceOccurence>();
                foreach (var entry in Collection)
                {
                    occurence.Add(getTopPriorityOccurence(entry.Value));
                }
                occurence.Sort();
                return occurence;
            }

            /// <summary>
            /// Entries come in dictionary enumeration order, not sorted.
            /// </summary>
            public List<ReferenceCount> GetCount()
            {
                List<ReferenceCount> result = new List<ReferenceCount>();
                foreach (var entry in Collection)
                {
                    result.Add(new ReferenceCount(getTopPriorityOccurence(entry.Value), entry.Value.Count));
                }
                return result;
            }

            /// <summary>
            /// The lowest Priority number wins. The strict comparison keeps the first candidate on
            /// ties, which is the earliest in the text, since the search adds occurrences in text
            /// order. Groups are never empty because Add creates each list with one element.
            /// </summary>
            private ReferenceOccurence getTopPriorityOccurence(List<ReferenceOccurence> candidates)
            {
                ReferenceOccurence result = null;
                var minimumPriority = Int32.MaxValue;
                foreach (var occurence in candidates)
                {
                    if (occurence.Priority >= minimumPriority) continue;
                    result = occurence;
                    minimumPriority = result.Priority;
                }
                return result;
            }
        }

        /// <summary>
        /// One automaton state. Char is the key from Parent, Failure is the state for the longest
        /// proper suffix, and Results holds the patterns ending here, including those reached
        /// through Failure.
        /// </summary>
        public class TreeNode
        {
            public Dictionary<char, TreeNode> Transitions { private set; get; }
            public char Char { private set; get; }
            public TreeNode Parent { private set; get; }
            public TreeNode Failure { set; get; }
            public List<SearchedReference> Results { private set; get; }

            public TreeNode(TreeNode parent, char c)
            {
                Char = c;
                Parent = parent;
                Results = new List<SearchedReference>();
                Transitions = new Dictionary<char, TreeNode>();
            }

            public void AddResult(SearchedReference result)
            {
                if (Results.Contains(result))
                    return;
                Results.Add(result);
            }

            /// <summary>
            /// Dictionary.Add throws on a second child with the same Char, so callers check
            /// GetTransition first.
            /// </summary>
            public void AddTransition(TreeNode node)
            {
                Transitions.Add(node.Char, node);
            }

            public TreeNode GetTransition(char c)
            {
                TreeNode node = null;
                if (Transitions.TryGetValue(c, out node))
                {
                    return node;
                }
                return null;
            }

            public bool ContainsTransition(char c)
            {
                return Transitions.ContainsKey(c);
            }

        }

        #endregion


    }
}
