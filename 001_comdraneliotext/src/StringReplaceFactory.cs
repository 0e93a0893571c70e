using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Text;


namespace com.dranelio.text
{
	/// <summary>
	/// Replace a text by structure words by its alternatives. 
	/// This class work on a collection of words to be replaced.
	/// </summary>
	[System.Obsolete("Not used any more. Use TextFactoryV2 instead!")]
	public class StringReplaceFactory
	{
		private SearchAndReplaceMode _replacemode;
		private LanguageMode _languagemode;
 
		/// <summary>
		/// default ctor--nothing
		/// </summary>
		public StringReplaceFactory()
		{}

		/// <summary>
		/// The <see cref="SearchAndReplaceMode"/>
		/// </summary>
		public SearchAndReplaceMode ReplaceMode
		{
			get{ return _replacemode;}
			set{ _replacemode=value;}
		}

		/// <summary>
		/// The <see cref="LanguageMode"/>
		/// </summary>
		public LanguageMode ReplaceLanguageMode
		{
			get{ return _languagemode;}
			set{ _languagemode=value;}
		}


		/// <summary>
		/// entry point -- textRepace()
		/// </summary> 
		/// <param name="SRMode"></param>
		/// <param name="LngMode"></param>
		/// <param name="textToSearch"></param>
		/// <param name="results"></param>
		/// <param name="htReplaceWords"></param>
		/// <returns></returns>
		public string TextReplace(SearchAndReplaceMode SRMode,LanguageMode LngMode,string textToSearch,StringSearchFactory.StringSearchResult[] results,System.Collections.Hashtable htReplaceWords)
		{
			System.Text.StringBuilder stb=new System.Text.StringBuilder();
			return TextReplace(SRMode, LngMode, textToSearch, results, htReplaceWords,"",out stb);
		}



		/// <summary>
		/// Effective replacement - for each keyword found ("instruction" objects parameter) 
		/// we must replace it by using collection of replacement words
		/// 
		/// the sbRepl variable is a stringBuilder object..It will content the link between 
		/// the xml links that we will replace  
		/// </summary>
		/// <param name="SRMode"></param>
		/// <param name="LngMode"></param>
		/// <param name="textToSearch"></param>
		/// <param name="results"></param>
		/// <param name="htReplaceWords"></param>
		/// <param name="mode"></param>
		/// <param name="sbRepl"></param>
		/// <returns></returns>
		public string TextReplace(SearchAndReplaceMode SRMode,LanguageMode LngMode,string textToSearch,StringSearchFactory.StringSearchResult[] results,System.Collections.Hashtable htReplaceWords,string mode, out System.Text.StringBuilder sbRepl)
		{ 
		
			StringReplaceFactory strRep=new StringReplaceFactory();
 
			strRep.ReplaceMode=SRMode;
			strRep.ReplaceLanguageMode=LngMode;

			string word=string.Empty;
			string props=string.Empty;
			string newReplacement=string.Empty;
			string repProps=string.Empty;
			string hrefpart=string.Empty;
			sbRepl=new StringBuilder();			

			string rplTxt=textToSearch;
			// With no replacement words the input text is returned unchanged.
			if(htReplaceWords.Count>0)
			{
				SortedList indWord=new SortedList();

				// This collects multi-word keywords with their positions so later matches inside
				// them can be skipped; Chinese mode skips this step.
				if(strRep.ReplaceLanguageMode!=LanguageMode.Chinese)
				{
					string key=string.Empty;
					int ind=0;

					word=string.Empty;

					foreach(StringSearchFactory.StringSearchResult inst in results)
					{
						if(inst.Keyword2!=null && !inst.Keyword2.Equals(""))
						{				
							word=inst.Keyword2;	
							if (word.IndexOf("!@¡")!=-1)
							{
								word=Regex.Split(word,"!@¡")[1];
							}
						}	
						else
						{
							word=inst.Keyword;	
						}	
						
						// The counter prefix keeps the keys unique, so a phrase that occurs more
						// than once keeps every position; the SortedList orders these keys as
						// strings.
						key=ind.ToString() + ":" + word;
						// Only keys that contain a space are kept, and the counter only advances
						// for them.
						if(key.IndexOf(" ")!=-1)
						{
							if(!indWord.ContainsKey(key))
							{
								indWord.Add(key, inst.Index);
							}
							ind++;
						}
					}
				}


				int n=0;
				int count=0;
				string replacement=string.Empty;
				string prefix=string.Empty;
				string separator=string.Empty;
				StringBuilder sbText=new StringBuilder();
				bool repItem=true;

				if(mode!=null && mode.IndexOf("XMLLINKS")!=-1)
				{
					// The mode reads as "XMLLINKS@prefix" or "XMLLINKS@prefix@separator"; with
					// fewer than two parts, indexing modeParts[1] throws.
					string[] modeParts=mode.Split('@');
					if(modeParts.Length==3)
					{
						separator=modeParts[2];
					}
					prefix=modeParts[1];
					mode=modeParts[0];
				}
				else
				{
					mode=string.Empty;
				}

				for(int i=0;i<results.Length;i++)
				{

					// A match that starts before the end of the last replaced text is skipped, so
					// overlapping matches are never replaced twice; n stays 0 until the first
					// replacement.
					if(n==0 || results[i].Index > n)
					{
						int length;
						repItem=true;		
						if(results[i].Keyword2!=null && !results[i].Keyword2.Equals(""))
						{	
							
							word=results[i].Keyword2;	
							if (word.IndexOf("!@¡")!=-1)
							{
								// Keyword2 reads as "hrefpart!@¡word", so the split gives the link
								// parameters first and the word second.
								hrefpart=Regex.Split(word,"!@¡")[0];
								word=Regex.Split(word,"!@¡")[1];
							}
							// Spaces become ALGO_SEP, so the later split on ALGO_SEP counts
							// word-level segments of the replacement.
							replacement=htReplaceWords[results[i].Keyword].ToString().Replace("\0"," ").Replace(results[i].Keyword,word).Replace(" ",Misc.ALGO_SEP.ToString());				
							length=word.Length;
						}
						else
						{
							word=results[i].Keyword;	
							replacement=htReplaceWords[word].ToString();	
							length=word.Length;
							hrefpart="";
						}
						
	
						int nrepmax=1;

						if(strRep.ReplaceLanguageMode!=LanguageMode.Chinese)
						{
							// A suffix "!<ALGO_SEP>¡N" holds the minimum count N; a non-numeric N
							// makes Int32.Parse throw.
							if(replacement.IndexOf("!" + Misc.ALGO_SEP.ToString() + "¡")!=-1)
							{
								nrepmax=Int32.Parse(Regex.Split(replacement,"!" + Misc.ALGO_SEP.ToString() + "¡")[1]);
								replacement=Regex.Split(replacement,"!" + Misc.ALGO_SEP.ToString() + "¡")[0];
							}
							else
							{
								nrepmax=1;
							}
						}


						// The replacement is only used when it has at least nrepmax segments;
						// otherwise the match is left as it is.
						if(Regex.Split(replacement,Misc.ALGO_SEP.ToString()).Length>=nrepmax)
						{

							if(strRep.ReplaceLanguageMode==LanguageMode.Chinese)
							{
								repItem=true;			
							}
							else
							{
								
								for(int j=0;j<indWord.Count;j++)
								{
						
									int pos=int.Parse(indWord.GetByIndex(j).ToString());
									string key=indWord.GetKey(j).ToString().Split(':')[1];


									if(strRep.ReplaceLanguageMode==LanguageMode.Latin)
									{
										key=Misc.sSuppressAccents(key);
										word=Misc.sSuppressAccents(word); 
									}
									else if(strRep.ReplaceLanguageMode==LanguageMode.International)
									{
										key=key.ToLower();
										word=word.ToLower(); 
									}
 

									// This blocks a shorter keyword that falls inside a longer
									// phrase match at the same place. For example, with phrase
									// "real madrid" at 10, a match of "madrid" at 15 lies within
									// 10 to 21, so it is not replaced.
									if(!key.Equals(word) && key.IndexOf(word)!=-1 && results[i].Index>=pos && results[i].Index<=(pos+key.Length) )
									{   
										repItem=false;
									}

								}
							}
						}
						else
						{
							repItem=false;
						}

						if(repItem)
						{
							sbText.Append(textToSearch.Substring(n,results[i].Index-n));
							string keyDirect=textToSearch.Substring(results[i].Index,length);
							// Advancing n past the match means the untouched text between matches
							// is copied only once.
							n=results[i].Index + length;
							
							//si on est en mode XMLLINKS on spéciale le traitement
							if(mode=="XMLLINKS")
							{
								count++;
								// Each replaced keyword gets a numbered placeholder such as
								// "!p1¡", "!p2¡", which matches the <id> written into sbRepl.
								newReplacement="!" + prefix + count.ToString() + "¡";
								if(count>1 && separator!="")
								{
									sbRepl.Append(separator);
								}

								//dans ce cas on intervertie la chaine de matching et la string de la variable mots clé --dans la table keywords
								// on a le keywords match dans les prop et on enleve les tag que l'on connait
								props=replacement.Replace("\0"," ").Replace("\u0001","");
								// The label gets the matched text exactly as it appears in the
								// article, wrapped in ALGO_DELIM. Its spaces are protected by
								// ALGO_SEP so that later steps leave it intact.
								props=Regex.Replace(props,"<label>(.*?)</label>","<label>" + Misc.ALGO_DELIM.ToString() + keyDirect.Replace(" ",Misc.ALGO_SEP.ToString()) + Misc.ALGO_DELIM.ToString() + "</label>",RegexOptions.IgnoreCase);

								if(hrefpart!="")
								{
									string[] hrefParams=hrefpart.Split('&');
									for(int q=0;q<hrefParams.Length;q++)
									{
										string atrName=string.Empty;
										string atrValue=string.Empty;
										atrName=hrefParams[q].Split('=')[0];
										// Each parameter must have the form name=value; a
										// parameter without '=' makes index 1 throw.
										atrValue=hrefParams[q].Split('=')[1];

										repProps="<" + atrName + ">[\\d]*</" + atrName + ">";
										if( Regex.IsMatch(props,repProps,RegexOptions.IgnoreCase) )
										{ 
											props=Regex.Replace(props,repProps,"<" + atrName + ">" + atrValue + "</" + atrName + ">");
										}
										else
										{
											repProps="</props>";
											// A parameter that has no tag yet is added just before
											// the closing props tag.
											props=Regex.Replace(props,repProps,"<" + atrName + ">" + atrValue + "</" + atrName + ">" + repProps);
										}
									}
								}
				
								sbRepl.Append(Regex.Replace(props.Replace("\0"," ").Replace("\u0001",""),"<id[\\s*]*/>","<id>" + newReplacement + "</id>",RegexOptions.IgnoreCase));				  
								replacement=newReplacement;
							}
							sbText.Append(replacement);
						}
					}
				}
				sbText.Append(textToSearch.Substring(n));
				// The marker chars are only removed here, once all replacements are in place, so
				// they cannot change match positions while the replacements are being made.
				rplTxt=sbText.ToString().Replace("\0"," ").Replace("\u0001","");
			}
 
			return rplTxt;
		}
	}
}
