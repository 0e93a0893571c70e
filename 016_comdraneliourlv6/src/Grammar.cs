using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using com.dranelio.charon;
using com.dranelio.caching;
using com.dranelio.data;
using com.dranelio.enums;

namespace com.dranelio.url.v6
{
    /// <summary>
    /// V6 internal grammar
    /// </summary>
    internal class EntityGrammar : Grammar
    {
        #region private fields

        /// <summary>
        /// The actual symbol corresponding to this node
        /// </summary>
        private EntitySymbol _entitySymbol;

        /// <summary>
        /// the fragment pattern of the entity this grammar node refers to
        /// </summary>
        private string[] _fragmentPatterns;

        /// <summary>
        /// a terminal grammar node can be either the last fragment to be decoded
        /// </summary>
        public bool IsTerminal;

        #endregion

        #region Properties

        /// <summary>
        /// A property wrapper for the actual symbol corresponding to this node
        /// </summary>
        private EntitySymbol EntitySymbol
        {
            // Patterns are derived only when a symbol is assigned, so they always follow the
            // current symbol.
            get { return _entitySymbol; }
            set
            {
                _entitySymbol = value;
                if (_entitySymbol != null)
                {
                    // Empty segments are dropped, so a pattern with leading or trailing slashes
                    // gives only its inner parts, e.g. "/a/b/" yields two entries.
                    _fragmentPatterns = _entitySymbol.GrammarPattern.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
        }

        /// <summary>
        /// Id of the grammar element (referenced in the children elements)
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Type of the grammar element (= Type of the entity decoded by the grammar element)
        /// </summary>
        public TypeNu Type { get { return (EntitySymbol == null) ? TypeNu.None : EntitySymbol.DataType; } }
               
        /// <summary>
        /// The fragment pattern of the entity this grammar node refers to
        /// </summary>
        public string[] FragmentPatterns{ get { return _fragmentPatterns;} }

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor used by the grammar cache for Singleton instantiation
        /// </summary>
        public EntityGrammar() { }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="id">The id of the grammar element as stored in DB</param>
        /// <param name="type">the type of entity referenced by the grammar element</param>
        public EntityGrammar(int id, TypeNu type, bool isTerminal)
            : this()
        {
            Id = id;
            // The symbol is looked up by type alone, with Language.NotSet; localized parts of
            // the pattern are resolved per request in Decode.
            EntitySymbol = EntitySymbolFactory.PageKeys[new TypeLan(type, Language.NotSet)];
            IsTerminal = isTerminal;
        }

        /// <summary>
        /// Loads a grammar node the corresponding DB CMS database row
        /// </summary>
        /// <param name="row">The DB row</param>
        /// <returns>The resulting grammar node</returns>
        public static EntityGrammar Create(DataRow row)
        {
            // The casts require the ID column to be Int32, TYPE_NU to be Int16 and
            // ZGRA_IS_TERMINAL_BL to be Boolean; any other column type throws here.
            return new EntityGrammar((Int32)row["ID"], (TypeNu)(Int16)row["TYPE_NU"], (Boolean)row["ZGRA_IS_TERMINAL_BL"]);
        }

        #endregion
        
        #region Internal Methods

        /// <summary>
        /// Retrieves the first UnknownFragment of an ESUri that can be part of an entity pattern
        /// If the right fragments are present, add a new context reference in the esUri and recursively try to decode its children
        /// </summary>
        /// <param name="eSUri">An instance of an esURI in which we try to fill context references</param>
        /// <param name="fragmentPosition">The position of the next fragment to examin within the eSUri (i.e. the eSUri.fragment[fragmentPosition] to decode)</param>
        /// <param name="entityContextWithOldFragment">The entity context that results from translating an OldFragment</param>
        /// <returns></returns>
        protected override bool Decode(ESUri eSUri, int fragmentPosition, List<IContextReference> contextAncestor, out IContextReference entityContextWithOldFragment)
        {
            // The out value is set before any early return, so callers always get null unless an
            // old-fragment context is matched below.
            entityContextWithOldFragment = null;

            // A null or empty fragment was already consumed by an ancestor node, which sets the
            // fragments it decoded to null, so nothing can match here.
            if (eSUri.UnknownFragments == null || fragmentPosition >= eSUri.UnknownFragments.Length || string.IsNullOrEmpty(eSUri.UnknownFragments[fragmentPosition]))
                return false;

            string urlFragmentToFind = null;
            string[] followingFragments = null;
            
            bool match = false;
            int patternLength = FragmentPatterns.Length;

            //test if the context pattern matches the beginning of the fragment list
            if(patternLength > 0 && eSUri.UnknownFragments.Length >= fragmentPosition + patternLength)
            {

                for (int i = 0; i < patternLength; i++)
                {
                    // Name placeholders take their value from the URL; every other pattern segment
                    // is a literal that must equal the URL segment exactly.
                    if (FragmentPatterns[i] == PatternHelper.URLNAME_PATTERN || FragmentPatterns[i] == PatternHelper.NAME_PATTERN)
                    {
                        urlFragmentToFind = eSUri.UnknownFragments[fragmentPosition + i];
                        match = (!string.IsNullOrEmpty(urlFragmentToFind));

                        // avoid initializing array if not needed
                        if (Type == TypeNu.SeoDate && eSUri.UnknownFragments.Length >= fragmentPosition + i + 1 + 2)
                        {
                            followingFragments = new string[] { eSUri.UnknownFragments[fragmentPosition + i + 1], eSUri.UnknownFragments[fragmentPosition + i + 2] };
                        }
                    }
                    else if (! string.Equals(PatternHelper.ReplaceLocalizedPrefix(FragmentPatterns[i], Type, eSUri.Domain.Language.Value), eSUri.UnknownFragments[fragmentPosition + i]))
                    {
                        match = false;
                        break;
                    }
                }
            }

            if (match)
            {
                //try to find an entity context with the same URL Name and Type as the one determined
                
                List<IContextReference> entityContexts = ReferenceFactory.Get(eSUri.Domain.Language.Value, Type, urlFragmentToFind, followingFragments);

                // Date ids are year * 10000 + month * 100 + day, e.g. 20150314; an id with no
                // month and day part, such as 20150000, is a bare year. Only a full date consumes
                // the two extra fragments.
                if (entityContexts != null && Type == TypeNu.SeoDate && entityContexts[0].Id % 10000 != 0)
                    patternLength += 2; // complex SeoDate

                // Terminal nodes keep any candidate that is valid against the ancestors;
                // non-terminal nodes keep only sports-valid candidates, since their children must
                // still decode.
                if (IsTerminal)
                    BaseContextReference.KeepValidContextReference(entityContexts, contextAncestor);
                else
                    BaseContextReference.KeepOnlySportsValidContextReference(entityContexts, contextAncestor);

                if (entityContexts != null)
                {
                    bool result = false;
                    foreach (IContextReference entityContext in entityContexts)
                    {
                        if (entityContext != null)
                        {
                            if (entityContext.IsOldFragment)
                            {
                                entityContextWithOldFragment = entityContext;
                            }
                            
                            //if we have actual children fragments to deal with
                            EntityGrammar OldChild = null;
                            List<IContextReference> OldChildContextAncestor = null;

                            // Snapshot of the fragments before this candidate, used to restore
                            // them when its children fail or when a later child is tried.
                            string[] OldUnknownFragments = new string[eSUri.UnknownFragments.Length];
                            eSUri.UnknownFragments.CopyTo(OldUnknownFragments, 0);

                            string[] OldWorkUnknownFragments = new string[eSUri.UnknownFragments.Length];

                            // Position of this candidate in the ancestor list, so it can be
                            // replaced or removed along with everything added after it.
                            int cuurentEntityContextPos = contextAncestor.Count;
                            contextAncestor.Add(entityContext); 

                            bool resultWithChildren = false;
                            if (HasChildren())
                            {
                                foreach (EntityGrammar child in this)
                                {
                                    IContextReference childEntityContextWithOldFragment;
                                    // Children start decoding right after the fragments this node
                                    // consumed, including the two extra ones of a full date.
                                    resultWithChildren = child.Decode(eSUri, fragmentPosition + patternLength, contextAncestor, out childEntityContextWithOldFragment);
                                    if (resultWithChildren && childEntityContextWithOldFragment != null)
                                    {
                                        // The first child that matched only through an old
                                        // fragment is remembered with its ancestors and fragment
                                        // state; later children are still tried for a match
                                        // without old fragments.
                                        if (OldChild == null)
                                        {
                                            OldChild = child;
                                            OldChildContextAncestor = new List<IContextReference>(contextAncestor);
                                            eSUri.UnknownFragments.CopyTo(OldWorkUnknownFragments, 0);
                                        }
                                        // When the last child is reached and it also matched
                                        // through an old fragment, the remembered first
                                        // old-fragment match is kept.
                                        if (Children[Children.Count - 1].Equals(child))
                                        {
                                            contextAncestor.Clear();
                                            contextAncestor.AddRange(OldChildContextAncestor);
                                            eSUri.ContainsOldFragments = true;
                                            break;                                        
                                        }
                                        // Otherwise, the ancestors added by this child are dropped
                                        // and the fragments restored, so the next child starts
                                        // from the same state.
                                        int index = contextAncestor.FindIndex(c => c.Type.Equals(child.Type));
                                        contextAncestor.RemoveRange(index, (contextAncestor.Count - index));                                  
                                        OldUnknownFragments.CopyTo(eSUri.UnknownFragments, 0);
                                    }
                                    else
                                    {
                                        // No child after the remembered one matched at all, so the
                                        // old-fragment match is put back, including the fragments
                                        // as that child left them.
                                        if (!resultWithChildren && OldChild != null && Children[Children.Count - 1].Equals(child))
                                        {
                                            contextAncestor.Clear();
                                            contextAncestor.AddRange(OldChildContextAncestor);
                                            OldWorkUnknownFragments.CopyTo(eSUri.UnknownFragments, 0);
                                            eSUri.ContainsOldFragments = true;
                                            resultWithChildren = true;
                                            break;
                                        }
                                        // A match without old fragments wins at once; the
                                        // remaining children are not tried.
                                        if (resultWithChildren)
                                        {
                                            break;
                                        }
                                    }
                                } // end foreach(EntityGrammar child in this)

                                if (!IsTerminal)
                                {
                                    if (resultWithChildren)
                                    {
                                        //Remove extra context from list
                                        List<IContextReference> subContexts = new List<IContextReference>(entityContexts);
                                        // Candidates are checked again with the descendants now in
                                        // the ancestor list, and the first one still valid
                                        // replaces the provisional one; if none is left, the
                                        // branch fails.
                                        BaseContextReference.KeepValidContextReference(subContexts, contextAncestor);
                                        if(subContexts != null && subContexts.Count >0)
                                            contextAncestor[cuurentEntityContextPos] = subContexts[0];
                                        else
                                            resultWithChildren = false;
                                    }

                                    if (!resultWithChildren)
                                    {
                                        // A failed non-terminal branch leaves no trace: the
                                        // fragments and every ancestor from this candidate on are
                                        // rolled back before the next candidate is tried.
                                        eSUri.UnknownFragments = OldUnknownFragments;
                                        contextAncestor.RemoveRange(cuurentEntityContextPos, (contextAncestor.Count - cuurentEntityContextPos));
                                    }
                                }
                            }
                         
                            // A terminal node succeeds even when no child decoded anything.
                            result = IsTerminal || resultWithChildren;
                            if (result) // if we haven't found any valid children with valid fragments, then continue to look for other existing context corresponding to this fragment name
                            {
                                //...and discard the conter
                                for (int i = 0; i < patternLength; i++)
                                {
                                    // Consumed fragments are set to null, which later nodes treat
                                    // as already decoded.
                                    eSUri.UnknownFragments[fragmentPosition + i] = null;
                                }
                                // The first successful candidate ends the search; the remaining
                                // candidates for the same name are ignored.
                                break;
                            }
                        } // end if (entityContext != null)
                    } // end foreach (IContextReference entityContext in entityContexts)
                    // This is false when no candidate succeeded; any ancestors added for a
                    // terminal candidate stay in the list.
                    return result;
                }
            } // end if (match)
            return false;
        }

        /// <summary>
        /// Translate the context references corresponding to this entitygrammar node into fragment to compose the esUri
        /// </summary>
        /// <param name="esUri">The origin esUri containing the context references from which we generate the fragments</param>
        /// <param name="fragments">A collection containing the translated URL fragments so far</param>
        /// <returns>true if one of the children has a valid context reference</returns>
        protected override bool Translate(ESUri esUri, List<Fragment> fragments)
        {
            // Translation consumes the context list, so an empty list ends the recursion.
            if (esUri.Context == null || esUri.Context.Count == 0)
                return false;

            //look for an context reference with the same type as the grammar node
            IContextReference entityContext = esUri.Context.Find(o => o.Type == Type);
            
            if (entityContext != null)
            {
                //...and if found generate the corresponding fragment
                Fragment entityFragment = FragmentFactory.Get(esUri.Domain.Language.Value, Type, entityContext.Id);

                // A context with no fragment for this language is discarded, so sibling nodes
                // cannot pick it up either.
                if (entityFragment == null)
                {
                    esUri.Context.Remove(entityContext);
                    return false;
                }

                bool result = false;

                //if we have actual children fragments to deal with
                if (HasChildren() && esUri.Context.Count > 0)
                {
                    //loop through all the children
                    foreach (EntityGrammar child in Children)
                    {
                        //and ask them to return valid fragments recursively.
                        result = child.Translate(esUri, fragments);
                        // The first child that produces fragments wins; later children are not
                        // asked.
                        if (result)
                            break; //if we already found a valid fragment for the BOG fragment, just skip the rest of the children items
                    }
                }
                
                // if word_grammar indicated that the node was terminal or one valid fragment was found at least
                bool add= (IsTerminal || result);
                if (add)
                {                  
                    // Children add their fragments before this node does, so the list ends up
                    // ordered from the deepest node up to the top-level one.
                    fragments.Add(entityFragment);
                    esUri.Context.Remove(entityContext);
                }
                return add;
            }
            return false;
        }

        /// <summary>
        /// Populating method : creates the grammar elements based on the children of the element
        /// </summary>
        /// <param name="rows">A collection of rows from the CMS db</param>
        protected override void PopulateChildren(DataRowCollection rows)
        {
            foreach (DataRow row in rows)
            {
                // Rows with a null parent are top-level nodes and are handled by the root, not by
                // any child node.
                if (row["ZGRA_PARENT_GRA_ID"] != DBNull.Value && (Int32)row["ZGRA_PARENT_GRA_ID"] == Id)
                {
                    EntityGrammar newone = Create(row);
                    
                    // Each row is scanned again for every node, so building the tree costs rows
                    // squared; a parent loop in the data would recurse without end.
                    newone.PopulateChildren(rows);
                    
                    AddChild(newone);
                }
            }
        }
        #endregion
    }

    #region Grammar

    /// <summary>
    /// Root of the v6 grammar tree structure.
    /// </summary>
    internal class Grammar : IEnumerable<EntityGrammar>
    {
        #region Singleton

        /// <summary>
        /// Grammar Cache Manager.
        /// Double-checked locking is used for the singleton instantiation.
        /// </summary>
        private class GrammarCache : CacheManager<Grammar>
        {
            private static GrammarCache _instance = null;

            /// <summary>
            /// Gets the instance of the class
            /// </summary>
            public static GrammarCache Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        lock (_lock)
                        {
                            if (_instance == null)
                                _instance = new GrammarCache();
                        }
                    }
                    return _instance;
                }
            }

            /// <summary>
            /// The cache builds the whole tree through GetGrammarFromDB when it needs the item.
            /// </summary>
            private GrammarCache() : base(GetGrammarFromDB) { }

            private static Grammar GetGrammarFromDB()
            {
                Grammar grammar = new Grammar();
                
                DataRowCollection rows = new Query().GetRowsFromSP(Database.EuroU2, PS_ENTITY_GRAMMAR);

                // With no grammar rows the cache gets null instead of an empty tree.
                if (rows == null || rows.Count == 0)
                    return null;

                grammar.PopulateChildren(rows);

                return grammar;
            }

            private static string PS_ENTITY_GRAMMAR = "V6PS_ENTITY_GRAMMAR";
            private static readonly object _lock = new object();
        }

        #endregion

        #region Instance
        private static Grammar _instance;
        /// <summary>
        /// Gets the instance from the Lazy loader.
        /// </summary>
        public static Grammar Instance
        {
            get
            {
                // The tree is kept in a static field once it is non-null, so later cache refreshes
                // do not reach callers that already went through here.
                if (_instance == null)
                    _instance = GrammarCache.Instance.Item;

                return _instance;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets all the children elements of Grammar Treenode 
        /// </summary>
        protected List<EntityGrammar> Children { get; private set; }

        #endregion

        #region Constructors

        protected Grammar()
        {
            // Children is never null after construction, so enumerating a leaf yields nothing.
            Children = new List<EntityGrammar>();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// This is the main function to decode the urls that have been previously parsed by the UrlParser and stored inside the (still empty) ESURI object.
        /// 
        /// This function methodically checks whether the urls corresponds to a valid set of entities by checking against the OLD-SRC structure held
        /// by each grammar node and populates the context of the ESURI object.
        /// 
        /// This function must be run twice: the first to decode the urls as neatly as possible and the second to allow for a more relaxed interpretation of the OLD-SRC rules 
        /// (in order to show more sites on the back-office OLD-SRC search page as well as in the navigation strip of the tizzit website)
        /// </summary>
        /// <param name="esUri">The ESURI object to populate with context</param>
        /// <returns>true if the urls could be fully decoded</returns>
        internal bool Decode(ESUri eSUri)
        {
            List<IContextReference> contextAncestor = new List<IContextReference>();

            IContextReference entityContextWithOldFragment = null;

            // Decoding starts from the first fragment with an empty ancestor list.
            bool result = Decode(eSUri, 0, contextAncestor, out entityContextWithOldFragment);
            if (result)
            {
                // Decoded contexts are added to the URI only on success, in ancestor order from
                // the top-level entity down.
                for (int i = 0; i < contextAncestor.Count; i++)
                {
                    eSUri.Context.Add(contextAncestor[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// This is a recursive function that examines whether a context can be decoded from an esUri's urlfragments according to the decendants of the current node.
        /// Upon a successfull match, it adds this context to the esUri context, and continues decoding the later urlfragments with the children of the current node.
        /// </summary>
        /// <param name="eSUri">The esUri to decode</param>
        /// <param name="fragmentposition">The currentposition in the esUri urlfragments list</param>
        /// <param name="entityContextWithOldFragment">Whether the current context was obtained from an old urlfragment with either a wrong expression (NAME instead of URLNAME)</param>
        /// <returns>true if the current node or any of its descendant could decode urlfragments matching a context expression</returns>
        protected virtual bool Decode(ESUri eSUri, int fragmentposition, List<IContextReference> contextAncestor, out IContextReference entityContextWithOldFragment)
        {
            entityContextWithOldFragment = null;
            bool result = false;
            if(HasChildren())
            {
                EntityGrammar OldChild = null;
                List<IContextReference> OldChildContextAncestor = null;
                string[] OldUnknownFragments = eSUri.UnknownFragments == null ? null : (string[])eSUri.UnknownFragments.Clone();
                string[] OldWorkUnknownFragments = null;

                foreach (EntityGrammar child in Children)
                {                    
                    // Every top-level node starts at fragment 0.
                    result = child.Decode(eSUri, 0, contextAncestor, out entityContextWithOldFragment);
                    if (result && entityContextWithOldFragment != null)
                    {
                        if (OldChild == null)
                        {
                            OldChild = child;
                            OldChildContextAncestor = new List<IContextReference>(contextAncestor);                         
                            OldWorkUnknownFragments = (string[])eSUri.UnknownFragments.Clone();
                        }
                        // When the last top-level node is reached and it also matched through an
                        // old fragment, the first old-fragment match is restored and kept.
                        if (Children[Children.Count - 1].Equals(child))
                        {
                            contextAncestor.Clear();
                            contextAncestor.AddRange(OldChildContextAncestor);
                            eSUri.ContainsOldFragments = true;
                            break;                      
                        }
                        // Otherwise, the contexts this node added are dropped and the fragments
                        // restored so the next top-level node starts clean.
                        int index = contextAncestor.FindIndex(c => c.Type.Equals(child.Type));
                        contextAncestor.RemoveRange(index, (contextAncestor.Count - index)); 
                        eSUri.UnknownFragments = (string[])OldUnknownFragments.Clone();
                    }
                    else
                    {
                        // When nothing after the remembered old-fragment match succeeded, that
                        // match is restored and the root reports success, as the entity nodes do
                        // in the same case.
                        if (!result && OldChild != null && Children[Children.Count - 1].Equals(child))
                        {
                            contextAncestor.Clear();
                            contextAncestor.AddRange(OldChildContextAncestor);
                            eSUri.UnknownFragments = OldWorkUnknownFragments;
                            eSUri.ContainsOldFragments = true;
                            result = true;
                            break;
                        }
                        if (result)
                        {
                            break;
                        }
                    }
                } // end foreach(EntityGrammar child in this)
            }
 
            return result;
        }

        /// <summary>
        /// This is the main function to translate (or synthetize) a V6 url from an EsUri instance. The base class implementation corresponds to the grammar root node
        /// 
        /// This function recursively call the translation methods of all the child nodes of the current node in order to constitute a url string which is guaranteed
        /// to respect the V6 grammar
        /// </summary>
        /// <param name="esUri">The EsUri to translate into a V6 url</param>
        /// <returns>A list containing the encoded V6 url fragments</returns>
        internal List<Fragment> Translate(ESUri esUri)
        {
            // The fragment list is always returned, and is empty when no node could translate the
            // URI.
            List<Fragment> fragments = new List<Fragment>();

            Translate(esUri, fragments);

            return fragments;
           
        }

        /// <summary>
        /// This is a recursive function that encodes an EsUri into an array of V6 fragments
        /// </summary>
        /// <param name="esUri">The EsUri that needs to be encoded into V6 fragments</param>
        /// <param name="fragments">An array containing the partially encoded url into V6 fragments</param>
        /// <returns>true if the EsUri is or could be represented by our current node in the grammar tree</returns>
        protected virtual bool Translate(ESUri esUri, List<Fragment> fragments)
        {
            bool result = false;

            // Top-level nodes are tried in order; the first that produces fragments wins.
            if (HasChildren())
            {
                foreach (EntityGrammar child in Children)
                {
                    result = child.Translate(esUri, fragments);

                    if (result)
                        break;
                }
            }

            return result;
        }

        #endregion

        #region Help functions

        /// <summary>
        /// Returns true if the current node has at least one child in its children collection
        /// </summary>
        public bool HasChildren()
        {
            return (Children != null && Children.Count > 0);
        }

        #endregion

        #region Enumerator and Collection methods
        
        public IEnumerator<EntityGrammar> GetEnumerator()
        {
            return Children.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Children.GetEnumerator();
        }

        #endregion

        #region Protected Methods

        protected void AddChild(EntityGrammar item)
        {
            Children.Add(item);
        }

        /// <summary>
        /// Populate a grammar tree, based on rows containing parent-child relationships
        /// </summary>
        /// <param name="rows"></param>
        protected virtual void PopulateChildren(DataRowCollection rows)
        {
            foreach (DataRow row in rows)
            {
                // Only rows without a parent start a tree; each of them then collects its own
                // descendants.
                if (row["ZGRA_PARENT_GRA_ID"] == DBNull.Value)
                {
                    EntityGrammar newItem = EntityGrammar.Create(row);

                    // Add children elements
                    newItem.PopulateChildren(rows);

                    AddChild(newItem);
                }
            }
        }

        #endregion

    }

    #endregion
}
