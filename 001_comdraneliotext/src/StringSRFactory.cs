/*
 * Builds keyword lookup tables from arrays of data objects, then runs a keyword search followed by
 * a replacement pass over a text. LoadSRData reads properties by name from each object, following
 * filter strings split on '@', '|' and ':'. It fills a keyword array, a table of companion words
 * keyed by keyword and, in autolinks mode, a table of XML replacement entries. Calls can be
 * chained by passing the returned counter as the next start index. SR gives the keywords and
 * companion table to StringSearchFactory, whose search uses the companion entries to widen
 * matches, then passes the matches and the replacement table to StringReplaceFactory. SRMode and
 * LngMode, set on the instance, drive both steps.
 */
namespace com.dranelio.text
{

	using System;
	using System.Text;


	[Obsolete("Not used any more. Use TextFactoryV2 instead!")]
	public class StringSRFactory
	{
		public StringSRFactory()
		{
		}

		/// <summary>
		/// Algorithme de recherche et de remplacement dans une string
		/// </summary>
		[Obsolete("For autolinks, use the new TextFactoryV2, in place since 08/2013")]
		public class StringSearchAndReplace : IStringSearchAndReplaceAlgorithm
		{
			/// <summary>
			/// Read on every SR call and passed to both the search and the replace step; they hold
			/// the enums' default values until set.
			/// </summary>
			private SearchAndReplaceMode _srmode;
			private LanguageMode _lngmode;

			/// <summary>
			/// Mode de remplacement
			/// </summary>
			public SearchAndReplaceMode SRMode
			{
				get
				{
					return _srmode;
				}

				set
				{
					_srmode = value;
				}
			}

			/// <summary>
			/// Mode de remplacement
			/// </summary>
			public LanguageMode LngMode
			{
				get
				{
					return _lngmode;
				}

				set
				{
					_lngmode = value;
				}
			}

			/// <summary>
			/// Chargement des données relatives au remplacement de termes
			/// </summary>
			/// <param name="mode"></param>
			/// <param name="oRef"></param>
			/// <param name="filtresRef"></param>
			/// <param name="aData"></param>
			/// <param name="filtresData"></param>
			/// <param name="arrayExpr"></param>
			/// <param name="htExpr"></param>
			/// <param name="htReplace"></param>
			/// <param name="min_mots"></param>
			/// <returns></returns>
			public int LoadSRData(string mode, object oRef, string filtresRef, object[] aData, string filtresData, ref string[] arrayExpr, ref System.Collections.Hashtable htExpr, ref System.Collections.Hashtable htReplace, int min_mots)
			{
				// Starts writing arrayExpr at index 0.
				return  LoadSRData(0, mode, oRef, filtresRef, aData, filtresData, ref arrayExpr, ref htExpr, ref htReplace, min_mots);
			}

			/// <summary>
			/// Chargement des données relatives au remplacement de termes
			/// </summary>
			/// <param name="cpt_min"></param>
			/// <param name="mode"></param>
			/// <param name="oRef"></param>
			/// <param name="filtresRef"></param>
			/// <param name="aData"></param>
			/// <param name="filtresData"></param>
			/// <param name="arrayExpr"></param>
			/// <param name="htExpr"></param>
			/// <param name="htReplace"></param>
			/// <param name="min_mots"></param>
			/// <returns></returns>
			public int LoadSRData(int cpt_min, string mode, object oRef, string filtresRef, object[] aData, string filtresData, ref string[] arrayExpr, ref System.Collections.Hashtable htExpr, ref System.Collections.Hashtable htReplace, int min_mots)
			{
				// i is the next slot written in arrayExpr and also the return value. It advances
				// once per object even when that object yields no keyword, so the result is
				// cpt_min + aData.Length when filtresData has an '@' part, and cpt_min otherwise.
				// The caller must size arrayExpr for that many slots.
				int i=cpt_min;
				string a_fields = String.Empty;
				string s_ExprField = String.Empty;
				string s_field_id = String.Empty;
				int ref_id=0;
				string s_id_field = String.Empty;
				string s_rep_field = String.Empty;
				string s_id_fields=String.Empty;
				string s_rep_fields=String.Empty;
				StringBuilder sb_temp=null;

				string source=String.Empty;
				string output=String.Empty;

				string tempxml = String.Empty;

				if (aData.Length > 0)
				{
					// Expected form:
					// prefix@idField[:source]|textField[|keyField|companionField][@extra[:tag]|...].
					// Without at least one '@', nothing is loaded.
					string [] splitted = filtresData.Split('@');
					{
						if (splitted.Length > 1)
						{
							// Initialisation expression régulière
							a_fields = splitted[0];

							// Expression Régulière à Rechercher
							string [] aPart = filtresRef != null ? filtresRef.Split('|') : new string[0];
							string field_name=String.Empty;
							string value=String.Empty;

							string fields=String.Empty;
							string tags=String.Empty;
							string type=String.Empty;
							StringBuilder sb = new StringBuilder();

							// Each filtresRef entry must read "field:tag", because the tag is
							// taken from index 1. For example, "Name:n" with the value Paris gives
							// <n>Paris</n>, and an empty value gives <n/>.
							if (oRef != null && mode != "" && mode.IndexOf("autolinks") != -1 && filtresRef != null && !filtresRef.Equals(""))
							{
								field_name=String.Empty;
								tags=String.Empty;

								// type is the text after the first '|' in mode, so
								// "autolinks|city" gives "city"; otherwise it stays empty.
								if (mode.Split('|').Length > 1)
									type = mode.Split('|')[1];

								for (int j=0;j<aPart.Length;j++)
								{
									field_name = aPart[j].Split(':')[0];
									tags = aPart[j].Split(':')[1];
									value = Misc.PropertyHelper.GetObjectSimpleProperty(oRef, field_name );
									if (!String.Empty.Equals(value))
										sb.Append("<" + tags + ">" + value + "</" + tags + ">");
									else
										sb.Append("<" + tags + "/>");
								}
							}

							// Partie Iso
							s_ExprField = splitted[1];

							string [] xparams = s_ExprField.Split('|');

							s_field_id = xparams[0];
							// With "Id:art", the property Id is read and the source tag is "art".
							// With "Id" and prefix "art_", the source tag is "art_id".
							if (s_field_id.Split(':').Length > 1)
							{
								source= s_field_id.Split(':')[1];
								s_field_id = s_field_id.Split(':')[0];
							}
							else
							{
								source = a_fields + s_field_id.ToLower();
							}

							// The ISO part must hold at least the id field and the text field,
							// separated by '|'.
							string xfield = xparams[1];

							// Key and companion fields are read only when both names are given,
							// which needs four parts.
							if (xparams.Length >= 4)
							{
								s_id_fields = xparams[2];
								s_rep_fields = xparams[3];
							}

							string [] a_Fields_Search = new string	[0];

							if (splitted.Length > 2)
							{
								a_Fields_Search = splitted[2].Split('|');
							}

							for (int j=0;j<aData.Length;j++)
							{
								ref_id= -1;
								s_id_field=String.Empty;
								s_rep_field=String.Empty;
								value=String.Empty;

								Type oDataType = aData[j].GetType ();

								output=String.Empty;

								if (filtresData != null && !filtresData.Equals (""))
								{
									// The id property is converted through its text, so it must
									// parse as an int.
									ref_id = int.Parse(Misc.PropertyHelper.GetObjectSimpleIntProperty (aData [j], s_field_id).ToString());
									value = Misc.PropertyHelper.GetObjectSimpleProperty (aData[j], xfield);

									if (s_id_fields != "" && s_rep_fields != "")
									{
										s_id_field = Misc.PropertyHelper.GetObjectSimpleProperty (aData[j], s_id_fields);
										s_rep_field = Misc.PropertyHelper.GetObjectSimpleProperty (aData[j], s_rep_fields);
									}

									// Extra fields are read whenever at least one non-empty field
									// is listed.
									if (a_Fields_Search.Length > 1 || (a_Fields_Search.Length == 1 && a_Fields_Search[0] != ""))
									{
										// Rebuilt for each object, so tempxml holds only the
										// current object's extra fields. When no extra fields are
										// listed, tempxml stays empty for every object.
										sb_temp = new StringBuilder();

										// on parcourt les champs passé en param
										for (int k=0;k<a_Fields_Search.Length;k++)
										{
											fields = a_Fields_Search[k];

											// Ajout des champs supp
											string [] itab = fields.Split(':');
											// "Amount:amt" reads Amount and wraps it in <amt>;
											// without a colon, the field name is also the tag.
											// Empty values are left out.
											if (itab.Length > 1)
											{
												tags = fields.Split(':')[1];
												fields = fields.Split(':')[0];
											}
											else
											{
												tags = fields;
											}

											string fieldvalue = Misc.PropertyHelper.GetObjectSimpleProperty (aData[j], fields);

											if (!string.Empty.Equals(fieldvalue))
												sb_temp.Append("<" + tags + ">" + fieldvalue + "</" + tags +">");
										}

										tempxml = sb_temp.ToString();
									}
								}

								// Here the keyword is the key field, not the text field. Its
								// htExpr entry is "source=id!@¡companion", and later objects with
								// the same keyword append entries separated by char 0.
								// StringSearch.Find splits on char 0 and '!@¡' and accepts a match
								// that is preceded or followed by the companion word or its
								// initial with a dot.
								if (s_id_field != "" && s_rep_field != "")
								{
									output = s_id_field;

									if (!htExpr.ContainsKey (output))
									{
										htExpr[output] =  source + "=" + ref_id.ToString() + "!@¡" + s_rep_field;
									}
									else
									{
										htExpr[output] = htExpr[output] + ((char) 0).ToString() + source + "=" + ref_id.ToString() + "!@¡" + s_rep_field;
									}
								}
								else
								{
									output = value;
								}

								// Keywords of zero or one character get neither an arrayExpr slot
								// nor a replacement, but i still advances.
								if (output.Length > 1)
								{
									arrayExpr[i]= output;

									// Only the first object with a given keyword creates its
									// replacement entry, and only in autolinks mode.
									if (!htReplace.ContainsKey (output))
									{
										// on revoie dans ce cas un xml avec des données globales et un noeud avec les champs supp
										if (mode != "" && mode.IndexOf("autolinks") != -1)
										{
											string finalentry=String.Empty;
											string mydata = "<" + source + ">" + ref_id.ToString() + "</" + source + ">" + tempxml;
											// The id node and extra fields go in only when tempxml
											// is non-empty; otherwise the entry is <props/>, even
											// if reference properties were read.
											if (sb.ToString()!="" && !String.Empty.Equals(tempxml))
												finalentry = "<props>" + sb.ToString() + mydata + "</props>";
											else if (!String.Empty.Equals(tempxml))
												finalentry = "<props>" + mydata + "</props>";
											else
												finalentry = "<props/>";

											htReplace [output]  = "<autolink><id /><label>" + (char) 1  + output.Replace(" ",((char)0).ToString()) + (char) 1 + "</label><type>" + type + "</type>" + finalentry + "</autolink>!" + (char) 0 + "¡" + min_mots;
										}
									}
								}

								i=i+1;
							}
						}
					
					}
				}
				return i;
			}

			/// <summary>
			/// Passes a null word array so the prebuilt tree is used.
			/// </summary>
			public string SR(string sSearched,  System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, string mode, out StringBuilder sbRepl, StringSearchFactory.StringSearch.TreeNode tree)
			{
				string logs=String.Empty ;
				return this.SR(sSearched, null, htWords, htReplaceWords, mode, out sbRepl, false, out logs, tree);
			}

			public string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, string mode, out StringBuilder sbRepl)
			{
				string logs=String.Empty ;
				return this.SR(sSearched, arrayWords, htWords, htReplaceWords, mode, out sbRepl, false, out logs);
			}

			/// <summary>
			/// Uses an empty mode and discards the replacement builder.
			/// </summary>
			public string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, bool debug, out string logs)
			{
				StringBuilder sbRepl=new StringBuilder();
				return this.SR(sSearched, arrayWords, htWords, htReplaceWords, "", out sbRepl, debug, out logs);
			}

			public string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords)
			{
				StringBuilder sbRepl=new StringBuilder();
				string logs=String.Empty ;
				return this.SR(sSearched, arrayWords, htWords, htReplaceWords, "", out sbRepl, false, out logs);
			}

			public string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, string mode, out StringBuilder sbRepl, bool debug, out string logs)
			{
				return this.SR(sSearched, arrayWords, htWords, htReplaceWords, mode, out sbRepl, debug, out logs, null);
			}

			public string SR(string sSearched, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, string mode, out StringBuilder sbRepl, bool debug, out string logs, StringSearchFactory.StringSearch.TreeNode tree)
			{
				return this.SR(sSearched, null, htWords, htReplaceWords, mode, out sbRepl, debug, out logs, tree);
			}

			/// <summary>
			/// All other SR overloads end here.
			/// </summary>
			public string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, string mode, out StringBuilder sbRepl, bool debug, out string logs, StringSearchFactory.StringSearch.TreeNode tree)
			{
				sbRepl=new StringBuilder();
				
				Misc.HiPerfTimer t=null;

				logs=String.Empty;
				StringBuilder sb = new StringBuilder();
				
				if (debug)
				{
					t=new Misc.HiPerfTimer();
					t.Start();
				}
					

				StringSearchFactory ssf = new StringSearchFactory();

				// Non-breaking spaces become plain spaces only for searching; the replace step
				// gets the original text, and the one-for-one swap keeps match indexes aligned.
				// When tree is non-null it is used and arrayWords is ignored; otherwise a tree is
				// built from arrayWords on each call. ssrs is null when there is neither a tree
				// with transitions nor any word.
				StringSearchFactory.StringSearchResult[] ssrs = ssf.TextResearch (SRMode, LngMode, sSearched.Replace('\u00A0',' '), arrayWords ,htWords,debug, tree);

				if (debug)
				{
					t.Stop();
					// Search time in seconds with five decimals; the next timed span covers the
					// replacement.
					sb.Append(String.Format("Durée Recherche : {0:0.00000}s\n", t.Duration));
					
					t.Start();
				}

				StringReplaceFactory srf = new StringReplaceFactory();

				string final = srf.TextReplace (SRMode, LngMode, sSearched, ssrs, htReplaceWords,mode , out sbRepl);
				
				if (debug)
				{
					t.Stop();
					sb.Append(String.Format("Durée Remplacements : {0:0.00000}s", t.Duration));

					// logs is filled only in debug mode and stays empty otherwise.
					logs = sb.ToString();
				}

				return final;
			}
		}

		/// <summary>
		/// The overloads taking a prebuilt tree are only on the class, not on this interface.
		/// </summary>
		public interface IStringSearchAndReplaceAlgorithm
		{
			int LoadSRData(string mode, object oRef, string filtresRef, object[] aData, string filtresData, ref string[] arrayExpr, ref System.Collections.Hashtable htExpr, ref System.Collections.Hashtable htReplace, int min_mots);

			int LoadSRData(int cpt_min, string mode, object oRef, string filtresRef, object[] aData, string filtresData, ref string[] arrayExpr, ref System.Collections.Hashtable htExpr, ref System.Collections.Hashtable htReplace, int min_mots);

			string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, string mode, out StringBuilder sbRepl);

			string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, bool debug, out string logs);

			string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords);

			string SR(string sSearched, string[] arrayWords, System.Collections.Hashtable htWords, System.Collections.Hashtable htReplaceWords, string mode, out StringBuilder sbRepl, bool debug, out string logs);
		}
	}
}
