namespace com.dranelio.text
{
	using System;
	using System.Collections;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Description résumée de StringSearch.
	/// </summary>
	[Obsolete("Not used any more. Use TextFactoryV2 instead!")]
	public class StringSearchFactory
	{
		public StringSearchFactory()
		{
		}

		/// <summary>
		/// Recherche les mots / expressions présentes dans un texte
		/// </summary>
		/// <param name="textToSearch"></param>
		/// <param name="arrayWords"></param>
		/// <param name="htWords"></param>
		/// <returns></returns>
		public StringSearchResult[] TextResearch (
			string textToSearch,
			string[] arrayWords, System.Collections.Hashtable htWords)
		{
			return TextResearch (SearchAndReplaceMode.All, LanguageMode.International, textToSearch, arrayWords, htWords, false);
		}

		/// <summary>
		/// Recherche les mots / expressions présentes dans un texte
		/// </summary>
		/// <param name="SRMode"></param>
		/// <param name="LngMode"></param>
		/// <param name="textToSearch"></param>
		/// <param name="arrayWords"></param>
		/// <param name="htWords"></param>
		/// <returns></returns>
		public StringSearchResult[] TextResearch (SearchAndReplaceMode SRMode, LanguageMode LngMode,
			string textToSearch,
			string[] arrayWords, System.Collections.Hashtable htWords)
		{
			return TextResearch (SRMode, LngMode, textToSearch, arrayWords, htWords, false);
		}


		/// <summary>
		/// Recherche les mots / expressions présentes dans un texte
		/// </summary>
		/// <param name="SRMode"></param>
		/// <param name="LngMode"></param>
		/// <param name="textToSearch"></param>
		/// <param name="arrayWords"></param>
		/// <param name="htWords"></param>
		/// <param name="debug"></param>
		/// <returns></returns>
		public StringSearchResult[] TextResearch (SearchAndReplaceMode SRMode, LanguageMode LngMode,
			string textToSearch,
			string[] arrayWords, System.Collections.Hashtable htWords, bool debug)
		{
			return TextResearch (SRMode, LngMode, textToSearch, arrayWords, htWords, debug, null);
		}


		/// <summary>
		/// Recherche les mots / expressions présentes dans un texte
		/// </summary>
		/// <param name="SRMode"></param>
		/// <param name="LngMode"></param>
		/// <param name="textToSearch"></param>
		/// <param name="arrayWords"></param>
		/// <param name="htWords"></param>
		/// <param name="debug"></param>
		/// <param name="tree"></param>
		/// <returns></returns>
		public StringSearchResult[] TextResearch (SearchAndReplaceMode SRMode, LanguageMode LngMode,
			string textToSearch,
			string[] arrayWords, System.Collections.Hashtable htWords, bool debug, StringSearch.TreeNode tree )
		{
			// Stays null when there is neither a non-empty tree nor keywords, so callers receive
			// null rather than an empty array.
			StringSearchResult[] ssrs = null;

			if ((tree != null && tree.Transitions != null && tree.Transitions.Length > 0)
				|| (arrayWords != null && arrayWords.Length > 0))
			{
				StringSearch ss = new StringSearch ();
				ss.SearchMode = SRMode;
				ss.SearchLanguageMode = LngMode;
				// A supplied tree takes precedence over arrayWords; setting Keywords would rebuild
				// the tree from the array and discard it.
				if (tree != null)
				{
					ss.Root = tree;
				}
				else
				{
					ss.Keywords = arrayWords;
				}
				ss.HtKwds = htWords;
				// Character 0 is passed as the unused separator and character 1 as the word
				// delimiter, the same marker LoadSRData wraps around link labels.
				ssrs = ss.Find (textToSearch, (char) 0 + "", (char) 1 + "");

				// Debug output assumes ssrs is non-null, which holds inside this branch because
				// Find always returns an array.
				if (debug)
				{
					System.Console.WriteLine (String.Format ("Text = \"{0}\"", textToSearch));
					foreach (StringSearchResult ssr in ssrs)
					{
						if (ssr.Keyword2 != null && ssr.Keyword2 != "")
							System.Console.WriteLine ("Keyword = '{0}' => '{2}' - Index = {1}", ssr.Keyword, ssr.Index, ssr.Keyword2);
						else
							System.Console.WriteLine ("Keyword = '{0}' - Index = {1}", ssr.Keyword, ssr.Index);
					}
				}
			}
			return ssrs;
		}


		/// <summary>
		/// Stockage du résultat
		/// </summary>
		public struct StringSearchResult
		{
			private int _index;
			private string _keyword;
			private string _keyword2;

			/// <summary>
			/// Keyword2 defaults to String.Empty rather than null so callers can compare it without
			/// a null check.
			/// </summary>
			public StringSearchResult (int index, string keyword)
			{
				this._index = index;
				this._keyword = keyword;
				this._keyword2 = String.Empty;
			}


			public StringSearchResult (int index, string keyword, string keyword2)
			{
				this._index = index;
				this._keyword = keyword;
				this._keyword2 = keyword2;
			}

			public int Index
			{
				get
				{
					return this._index;
				}
			}

			public string Keyword
			{
				get
				{
					return this._keyword;
				}
			}


			public string Keyword2
			{
				get
				{
					return this._keyword2;
				}
			}

			/// <summary>
			/// Index -1 marks "no match"; FindFirst returns this when the text contains no keyword.
			/// </summary>
			public static StringSearchResult Empty
			{
				get
				{
					return new StringSearchResult(-1, "");
				}
			}
		}


		/// <summary>
		/// Classe de recherche de mots / Aho-Corasick
		/// </summary>
		public class StringSearch : IStringSearchAlgorithm
		{
			private TreeNode _root;
			private SearchAndReplaceMode _searchmode;
			private LanguageMode _languagemode;
			private string[] _keywords;
			private System.Collections.Hashtable _htkwds;


			public StringSearch ( StringSearchFactory.StringSearch.TreeNode root)
			{
				this.Root = root;
			}

			public StringSearch(string[] keywords)
			{
				this.Keywords = keywords;
			}

			public StringSearch(SearchAndReplaceMode searchmode, LanguageMode languagemode)
			{
				_searchmode = searchmode;
				_languagemode = languagemode;
			}

			public StringSearch()
			{
			}

			/// <summary>
			/// Called from the Keywords setter, so SearchLanguageMode must be set before Keywords
			/// or the tree is normalised with the wrong mode.
			/// </summary>
			private void BuildTree()
			{
				this.Root = BuildSearchTree (_keywords, this.SearchLanguageMode);
			}

			/// <summary>
			/// Normalises a text character like the keys of the tree in Latin and International modes.
			/// </summary>
			private char NormaliseSearchChar(char ch)
			{
				if (this.SearchLanguageMode == LanguageMode.Latin)
					return Misc.cCharToLowerUnaccentued(ch);
				if (this.SearchLanguageMode == LanguageMode.International)
					return Misc.cCharToLower(Misc.cCharToUtf8(ch));
				return ch;
			}

			/// <summary>
			/// Builds the keyword trie and then its failure links breadth-first. Keys are
			/// normalised per language mode, but the stored result stays the raw keyword, so Find
			/// must normalise text characters in the same way.
			/// </summary>
			public static TreeNode BuildSearchTree(string[] keywords, LanguageMode searchLanguageMode)
			{
				TreeNode root = new TreeNode(null, ' ');

				// A null keywords array throws here; null entries inside the array are skipped.
				foreach (string keyword in keywords)
				{
					TreeNode current = root;
					if (keyword != null)
					{
						string sKey = keyword;
						if (searchLanguageMode == LanguageMode.Latin)
						{
							sKey = sKey.ToLower();
							sKey = Misc.sSuppressAccents(sKey);
						}
						else if (searchLanguageMode == LanguageMode.Chinese)
						{
							sKey = Misc.sStringToUtf8(sKey);
						}
						else if (searchLanguageMode == LanguageMode.International)
						{
							sKey = Misc.sStringToUtf8(sKey);
							sKey = sKey.ToLower();
						}

						foreach (char c in sKey)
						{
							TreeNode node = null;

							foreach (TreeNode n in current.Transitions)
							{
								if (n.Char == c)
								{
									node = n;
									break;
								}
							}

							if (node == null)
							{
								node = new TreeNode(current, c);
								current.AddTransition(node);
							}

							current = node;
						}

						// Duplicate keywords, or keywords that become equal after normalisation,
						// are stored once because AddResult ignores repeats.
						current.AddResult(keyword);
					}
				}

				// construit les failure links
				ArrayList children = new ArrayList();
				ArrayList nextLevel;

				// (ex algo 2 => algo 1), on utilise la méthode en largeur pour le failure_linkS

				foreach(TreeNode node in root.Transitions)
				{
					node.Failure = root;
					foreach(TreeNode childNode in node.Transitions)
					{
						children.Add(childNode);
					}
				}

				// Processing level by level guarantees a parent's failure link is set before its
				// children use it.
				while (children.Count != 0)
				{
					nextLevel = new ArrayList();
					foreach(TreeNode node in children)
					{
						TreeNode r = node.Parent.Failure;
						char c = node.Char;

						// Only the root's Failure is null at this point, so reaching null means no
						// proper suffix matches and the node falls back to root.
						while (r != null && !r.ContainsTransition(c))
						{
							r = r.Failure;
						}

						if (r == null)
						{
							node.Failure = root;
						}
						else
						{
							node.Failure = r.GetTransition(c);
							// Inherits the results of the failure target so that shorter keywords
							// ending at the same position are also reported, e.g. "her" also
							// reports "er".
							foreach (string result in node.Failure.Results)
							{
								node.AddResult(result);
							}
						}

						// Repetition
						foreach (TreeNode childNode in node.Transitions)
						{
							nextLevel.Add(childNode);
						}
					}
					children = nextLevel;
				}

				// Set last; leaving it null during the walk is what ends the suffix search loop
				// above.
				root.Failure = root;

				return root;
			}

			#region "Propriétés"

			/// <summary>
			/// Mode de recherche
			/// </summary>
			public SearchAndReplaceMode SearchMode
			{
				get
				{
					return _searchmode;
				}
				set
				{
					_searchmode = value;
				}
			}


			/// <summary>
			/// Mode de recherche
			/// </summary>
			public LanguageMode SearchLanguageMode
			{
				get
				{
					return _languagemode;
				}
				set
				{
					_languagemode = value;
				}
			}

			/// <summary>
			/// Gets and set the root of the tree
			/// </summary>
			public TreeNode Root
			{
				get
				{
					return this._root;
				}
				// Assigning a tree directly does not touch Keywords, so Keywords may no longer
				// describe the tree.
				set
				{

					this._root = value;
				}
			}

			/// <summary>
			/// Gets and sets the searched keywords
			/// </summary>
			/// 
			public string[] Keywords
			{
				get
				{
					return _keywords;
				}
				// Every assignment rebuilds the whole tree; a null array throws inside
				// BuildSearchTree.
				set
				{
					_keywords = value;
					this.BuildTree();
				}
			}


			public System.Collections.Hashtable HtKwds
			{
				get
				{
					return _htkwds;
				}
				set
				{
					_htkwds = value;
				}
			}

			#endregion "Propriétés"

			/// <summary>
			/// Returns all the matches of the tree contained in the text.
			/// </summary>
			/// <param name="text">Text to search</param>
			/// <param name="sep">Unused</param>
			/// <param name="delim">Delimiter for words</param>
			/// <returns>Array of all the results</returns>
			public StringSearchResult[] Find (string text, string sep, string delim)
			{
				#region "Variables"
				Hashtable htTemp=new Hashtable() ;

				string sTemp = String.Empty;

				ArrayList results = new ArrayList ();
				TreeNode current = _root;

				int iNbrChar = 0;
				int i = 0;
				string sWord=String.Empty;
				string searched=String.Empty;

				string sText=String.Empty;
				string sSeparator=String.Empty ;

				string sKey=String.Empty ;
				string [] sWords;
				string source=String.Empty;

				bool trouve=false;
				int iMotLength=0;

				string prev_char=String.Empty;
				string next_char=String.Empty;

				bool bUpperCase=false;
				bool bFirstChar=false;
				bool bLastChar=false;

				#endregion "Variables"

				// Chinese text has no spaces, so neighbouring words are joined to the term with no
				// separator.
				if (this.SearchLanguageMode == LanguageMode.Chinese)
					sSeparator=String.Empty;
				else
					// RAZ Séparateurs
					sSeparator=((char)32).ToString();

				int max = text.Length;
				while (iNbrChar < max)
				{
					TreeNode next = null;

					// Follows failure links until a transition exists; at the root it stops even
					// if none does, so the character is skipped.
					while (next == null)
					{
						char ch = text[iNbrChar];
						// Each character is normalised like the keywords in BuildSearchTree; any
						// other mode only lowercases, which keywords did not get.
						if (this.SearchLanguageMode == LanguageMode.Latin)
							ch = Misc.cCharToLowerUnaccentued(ch);
						else if (this.SearchLanguageMode == LanguageMode.Chinese)
							ch = Misc.cCharToUtf8(ch);
						else if (this.SearchLanguageMode == LanguageMode.International)
						{
							ch = Misc.cCharToUtf8(ch);
							ch = Misc.cCharToLower(ch);
						}
						else
							ch = Misc.cCharToLower(ch);


						next = current.GetTransition(ch);
						if (current == _root)
							break;

						if (next == null)
							current = current.Failure;
					}

					if (next != null )
						current = next;

					// Puts all the results found into a set of StringSearchResults
					// Puts all the correct end of words into a set of StringSearchResults
					foreach (string result in current.Results)
					{
						searched = String.Empty;
						// Start of the match in the text, e.g. a 5-character keyword ending at
						// index 9 starts at 4.
						i = iNbrChar - result.Length + 1;

						trouve=false;

						// On garde les termes qui sont en terminaison de mots
						if (this._htkwds != null && this._htkwds.ContainsKey (result) )
						{
							// Each HtKwds entry holds alternatives joined by character 0, each
							// optionally "prefix!@¡word"; only the first alternative that matches
							// is kept.
							sWords=this._htkwds [result].ToString().Split( (char) 0 );
							for (int j=0;j<sWords.Length;j++)
							{
								// raz du mot
								sWord = sWords [j];
								sTemp = String.Empty;

								// raz flag anti ampersand
								trouve=false;

								// Si on a un TAG
								if ( sWords [j].IndexOf ("!@¡") != -1 )
								{
									// Initialisation TAG / XML (noeud)
									sTemp = Regex.Split(sWords [j], "!@¡")[0];
									sWord = Regex.Split(sWords [j], "!@¡")[1];
								}

								// raz
								trouve=false;

								// On parcourt les résultats
								if (this.SearchLanguageMode == LanguageMode.Latin)
								{
									// Raz Language / Remplacement
									source = Misc.sSuppressAccents(sWord).ToLower();
									// The whole text is normalised again for every alternative;
									// the comparisons below assume normalisation keeps the length
									// unchanged, otherwise offsets into sText drift from text.
									sText = Misc.sSuppressAccents(text).ToLower();
								}
								else if (this.SearchLanguageMode == LanguageMode.International)
								{
									// Raz Language / Remplacement
									source = sWord.ToLower();
									sText=text.ToLower();
								}
								else
								{
									// Raz Language / Remplacement
									source = sWord;
									sText=text;
								}
									
								// Initialisation de la longueur du mot
								iMotLength=sWord.Length;

								// Recherche d'un terme normal
								if ( i >= (iMotLength + sSeparator.Length) && sText.Substring (i - (iMotLength + sSeparator.Length),(iMotLength + sSeparator.Length)).Equals(source + sSeparator) )
								{
									// Mise à jour de la Valeur
									searched = sWord + sSeparator + result;

									i = i - (iMotLength + sSeparator.Length);

									// On a le résultat
									trouve=true;
								}
								// Recherche d'un terme précedé d'une initiale suivi d'un séparateur
								else if ( i >= (2 + sSeparator.Length) && sText.Substring (i-2-sSeparator.Length,2+sSeparator.Length).Equals(source.Substring(0,1) + "." + sSeparator) && source.Substring(0,1).ToLower()!="m")
								{
									// Mise à jour de la Valeur
									searched = sWord.Substring(0,1) + "." + sSeparator  + result;

									i = i-2-sSeparator.Length ;

									// On a le résultat
									trouve=true;
								}
								// Recherche d'un terme précedé d'une initiale sans espace
								else if ( i >= 2 && sText.Substring (i-2,2).Equals(source.Substring(0,1) + ".") && source.Substring(0,1).ToLower()!="m")
								{
									// Mise à jour de la Valeur
									searched = sWord.Substring(0,1) + "." + result;

									i= i-2 ;

									// On a le résultat
									trouve=true;
								}
								// Recherche d'un terme suivi du mot
								else if (iNbrChar <= sText.Length && i + result.Length + iMotLength + sSeparator.Length < sText.Length && sText.Substring(i + result.Length , iMotLength+ sSeparator.Length ).Equals(sSeparator + source) )
								{
									// Mise à jour de la Valeur
									searched = result + sSeparator + sWord;

									// On a le résultat
									trouve=true;
								}
								// Recherche d'un terme suivi d'un séparateur et d'une initiale
								else if ( iNbrChar <= sText.Length && i + result.Length + 2 + sSeparator.Length < sText.Length && sText.Substring (i + result.Length,2+sSeparator.Length).Equals(sSeparator + source.Substring(0,1) + "."))
								{
									// Mise à jour de la Valeur
									searched = result + sSeparator + sWord.Substring(0,1) + ".";

									// On a le résultat
									trouve=true;
								}

								// After the loop, sTemp and searched keep the values of the last
								// alternative tried, even when none matched.
								if (trouve)
									break;
							}
						}
						
						
						
						// On ajoute le mot à la liste
						if (this.SearchLanguageMode != LanguageMode.Chinese)
						{
							// In the common modes and in Chinese, case is ignored; otherwise the
							// first letter of the possibly extended match must be upper case.
							if ( this.SearchMode != SearchAndReplaceMode.AllCommon && this.SearchMode != SearchAndReplaceMode.FirstCommon)
							{
								bUpperCase=false;
								if (Char.IsUpper (text, i))
									bUpperCase = true;
							}
							else
							{
								bUpperCase=true;
							}
						}
						else
						{
							bUpperCase=true;
						}

						
						// RAZ drapeaux intermédiaires
						bFirstChar = false;
						bLastChar = false;

						// On remplit le drapeau b_FirstChar
						if (this.SearchLanguageMode != LanguageMode.Chinese)
						{
							// Si le mot fait parti des premiers caractère de la chaine mais que le mot ne fait pas partie d'une expression ou on est à la fin de chaine
							if ( i==0 )
								bFirstChar=true;
							else
							{
								prev_char = text.Substring(i-1,1);
								if (!prev_char.Equals(delim) && !prev_char.Equals((char)0 + "") && Regex.IsMatch (prev_char, @"\W", RegexOptions.IgnoreCase))
									bFirstChar=true;
							}

							// RAZ drapeau b_LastChar
							bLastChar = false;
							
							// Si le mot fait parti des derniers caractère de la chaine et que le mot ne fait pas partie d'un morceau d'expression ou on est au début de chaine
							if ((iNbrChar + 1) == text.Length)
								bLastChar=true;
							else
							{
								next_char = text.Substring(iNbrChar + 1,1);
								if (!next_char.Equals(delim) && !next_char.Equals((char)0 + "") && Regex.IsMatch (next_char, @"\W", RegexOptions.IgnoreCase))
									bLastChar=true;
							}
						}
						else
						{
							bFirstChar=true;
							bLastChar=true;
						}

						// On traite les ampersand et le drapeau b_firstchar
						if (bUpperCase)
						{
							if (bFirstChar)
							{
								if (bLastChar)
								{
									// mise à jour de l'expression
									if ( !searched.Equals("") )
									{
										// The tag prefix from HtKwds is put back in front so the
										// replacement can find the link data for the extended
										// form.
										searched = sTemp + "!@¡" + searched ;
										sKey = searched ;
									}
									else
										sKey	= result ;

									// First modes keep only the first occurrence per key, so the
									// plain term and each extended form are counted separately.
									if ( this.SearchMode == SearchAndReplaceMode.First || this.SearchMode == SearchAndReplaceMode.FirstCommon )
									{
										if (!htTemp.ContainsKey(sKey))
										{
											htTemp.Add (sKey, "" );

											// On créé l'objet de résultat
											results.Add (new StringSearchResult (i, result, searched));
										}
									}
									else
									{
										// On créé l'objet de résultat
										results.Add (new StringSearchResult (i, result, searched));
									}
								}
							}
						}
					}
					// Advancing one character per pass keeps every index inside the text, so
					// text[iNbrChar] never overruns.
					iNbrChar++;
				}
				return (StringSearchResult[]) results.ToArray (typeof (StringSearchResult));
			}


			/// <summary>
			/// Find the first match of the tree contained in the text.
			/// </summary>
			/// <param name="text">Text to search</param>
			/// <returns>the search result</returns>
			public StringSearchResult FindFirst (string text)
			{
				ArrayList results = new ArrayList ();
				TreeNode current = _root;
				int i;

				for (i = 0; i < text.Length; i++)
				{
					TreeNode next = null;

					while (next == null)
					{
						next = current.GetTransition(NormaliseSearchChar(text[i]));
						if (current == this._root)
							break;

						if (next == null)
							current = current.Failure;
					}

					if (next != null)
						current = next;

					foreach (string result in current.Results)
					{
						// Returns from inside the loop, so only the first result of the node
						// counts.
						return new StringSearchResult(i - result.Length + 1, result);
					}
				}

				return StringSearchResult.Empty;
			}

			/// <summary>
			/// Returns a boolean to know if the tree has found matches within the text
			/// </summary>
			/// <param name="text">Text to search</param>
			/// <returns>Boolean indicating if there are matches</returns>
			public bool ContainsAny(string text)
			{
				TreeNode current = _root;

				for (int i = 0; i < text.Length; i++)
				{
					TreeNode next = null;

					while (next == null)
					{
						next = current.GetTransition(NormaliseSearchChar(text[i]));
						if (current == this._root)
							break;

						if (next == null)
							current = current.Failure;
					}

					if (next != null)
						current = next;

					if (current.Results.Length > 0)
						return true;
				}

				return false;
			}


			/// <summary>
			/// Node of the tree to use text research
			/// </summary>
			public class TreeNode
			{
				#region "Variables"

				private char _char;
				private TreeNode _parent;
				private TreeNode _failure;
				private ArrayList _results;
				private TreeNode[] _transitionsAr;
				private string[] _resultsAr;
				private Hashtable _transHash;

				#endregion "Variables"

				public TreeNode(TreeNode parent, char c)
				{
					this._char = c;
					this._parent = parent;
					this._results = new ArrayList();
					this._resultsAr = new string[0];

					this._transitionsAr = new TreeNode[0];
					this._transHash = new Hashtable();
				}

				/// <summary>
				/// Also refreshes the array copy so Results stays in step with the list.
				/// </summary>
				public void AddResult(string result)
				{
					if (this._results.Contains(result))
						return;

					this._results.Add(result);
					this._resultsAr = (string[])this._results.ToArray(typeof(string));
				}

				/// <summary>
				/// Adding a second child with the same character throws, because Hashtable.Add
				/// rejects duplicate keys; BuildSearchTree looks the character up first. Hashtable
				/// order means Transitions follows no set order.
				/// </summary>
				public void AddTransition(TreeNode node)
				{
					this._transHash.Add(node.Char, node);

					TreeNode[] tAr = new TreeNode[ this._transHash.Values.Count];
					this._transHash.Values.CopyTo(tAr, 0);
					this._transitionsAr = tAr;
				}

				public TreeNode GetTransition(char c)
				{
					return (TreeNode)this._transHash[c];
				}

				public bool ContainsTransition(char c)
				{
					return (this.GetTransition(c) != null);
				}

				#region "Propriétés"

				/// <summary>
				/// Gets the char used in the transition to this node
				/// </summary>
				public char Char
				{
					get
					{
						return this._char;
					}
				}

				/// <summary>
				/// Gets the parent of this node
				/// </summary>
				public TreeNode Parent
				{
					get
					{
						return this._parent;
					}
				}

				/// <summary>
				/// Gets and sets the failure link
				/// </summary>
				public TreeNode Failure
				{
					get
					{
						return this._failure;
					}
					set
					{
						this._failure = value;
					}
				}

				/// <summary>
				/// Gets all the transitions of this node
				/// </summary>
				public TreeNode[] Transitions
				{
					get
					{
						return this._transitionsAr;
					}
				}

				/// <summary>
				/// Gets all the results for this node and this sequence
				/// </summary>
				public string[] Results
				{
					get
					{
						return this._resultsAr;
					}
				}

				#endregion "Propriétés"
			}
		}

		public interface IStringSearchAlgorithm
		{
			string[] Keywords {get; set;}
			System.Collections.Hashtable HtKwds {get; set;}

			StringSearchResult[] Find(string text, string sep, string delim);

			StringSearchResult FindFirst(string text);

			bool ContainsAny(string text);
		}
	}
}
