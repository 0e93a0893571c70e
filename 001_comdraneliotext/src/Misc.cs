using System;
using System.Text.RegularExpressions;
using System.Text;

namespace  com.dranelio.text
{
	/// <summary>
	/// miscellaneous operations into a simple class.
	/// </summary>
	public class Misc
	{
		#region .ALGO.
		
		/// <summary>
		/// special char for algorithmic purpose--represent 'hole' into algorithme !
		/// </summary>
		public const  char ALGO_SEP = '\0';//the SEP_ALGO--'\0'-- permit to represents an OR--the special separator
		
		/// <summary>
		/// special delimiter it's very usefull for locate (replace, find) string into others string.
		/// the distinct : ALGO_SEP represent a special delimiter but it can be found into a string because it's a
		/// significant char (and the special SEP_ALGO have been already replace into the original string by its utf8 value).
		/// we use that carefully
		/// </summary>
		public const  char ALGO_DELIM = '\u0001';//the ALGO_DELIM--the special delimiter

		#endregion
		
		/// <summary>
		/// The fixed seed makes every run produce the same sequence of random words, so generated
		/// test data is repeatable.
		/// </summary>
		private static readonly Random random=new Random(12345);

		/// <summary>
		/// HiPerfTimer - Performance Counter based Timer
		/// </summary>
		public class HiPerfTimer
		{
		
			// Stopwatch reads the same high-resolution counter, and also where Kernel32 is absent.
			private static bool QueryPerformanceCounter(out long lpPerformanceCount) { lpPerformanceCount = System.Diagnostics.Stopwatch.GetTimestamp(); return true; }
			private static bool QueryPerformanceFrequency(out long lpFrequency) { lpFrequency = System.Diagnostics.Stopwatch.Frequency; return System.Diagnostics.Stopwatch.IsHighResolution; }
			private long startTime, stopTime;
			private long freq;
        
			// Constructor
			public HiPerfTimer()
			{
			    startTime = 0;
				stopTime  = 0; 
				freq = 0;
          
				// Get the frequency
				if (QueryPerformanceFrequency(out freq) == false)
				{
				    // high-performance counter not supported
					throw new System.ComponentModel.Win32Exception();
				}
			}
		
			/// <summary>
			/// start the counter. method return the current counter value
			/// </summary>
			/// <returns></returns>
			public long Start()
			{
				QueryPerformanceCounter(out startTime);
				return startTime; // return Start time
			}
			
			/// <summary>
			/// stop the counter. method return the current counter value
			/// </summary>
			/// <returns></returns>
			public long Stop()
			{
				QueryPerformanceCounter(out stopTime);
				return stopTime; // return Stop time
			}
			
			/// <summary>
			/// Duration property returns the elapsed time, in seconds, between the start and stop times
			/// </summary>
			public double Duration
			{
			    // Both ticks come from the same counter, so dividing by the counts per second
			    // gives seconds; if Stop was never called the result is negative.
			    get{ return (double)(stopTime - startTime) / (double) freq; }
			}
        
			/// <summary>
			/// Frequency property retrieves the frequency of the high-resolution performance counter, 
			/// if one exists. The frequency cannot change while the system is running.
			/// </summary>
			public long Frequency
			{
				get
				{
					// This re-reads the frequency into the field that Duration divides by.
					QueryPerformanceFrequency(out freq);
					return freq;
				}
			}
		}
		/// <summary>
		/// many helper method for checking, parsing the differents form of obeject field and property. 
		/// </summary>
		public class PropertyHelper
		{
			/// <summary>
			/// return true if the value is a number--all char must be 0-9
			/// </summary>
			/// <param name="strNumber"></param>
			/// <returns></returns>
			public static bool IsNaturalNumber(String strNumber)
			{
				Regex notNumberic = new Regex("[^0-9]");
				// The second pattern requires at least one non-zero digit, so "0" and "000" are
				// rejected while "007" is accepted.
				Regex numeric = new Regex("0*[1-9][0-9]*");
 
				bool isNumber = false;
				// Null and empty input return false without running either pattern.
				if(strNumber != null && !strNumber.Equals(""))
				{
					isNumber=!notNumberic.IsMatch(strNumber) && numeric.IsMatch(strNumber);
				}
 
				return isNumber;	 
			}
				/// <summary>
			/// returns the property sProp of the object oObject
			/// </summary>    
			public static int GetObjectSimpleIntProperty(object oObject, string sProp)
			{ 
				return Misc.PropertyHelper.GetObjectSimpleIntProperty(oObject, sProp, -1);		
			}
			/// <summary>
			/// returns the property sProp of the object oObject.
			/// this method define retDef as returning value if the number is not valid <see cref="IsNaturalNumber"/> 
			/// </summary> 
			public static int GetObjectSimpleIntProperty(object oObject, string sProp,int retDef)
			{
				int retInt=retDef;
				string s=GetObjectSimpleProperty(oObject, sProp) ;
				if( IsNaturalNumber(s) )
				{
					// A digit string too long for an int passes the check but makes Parse throw an
					// OverflowException.
					retInt=Int32.Parse(s);
				}		  
				return retInt;
			}
 
			/// <summary>
			/// returns the property sProp of the object oObject
			/// </summary> 
			public static string GetObjectSimpleProperty(object oObject, string sProp)
			{				
				string retVal=String.Empty;
				
				// Any failure while evaluating, such as a missing property, gives an empty string
				// instead of an exception.
				try
				{
					object oData = System.Web.UI.DataBinder.Eval( oObject , sProp);
					
					if (oData!=null)
					{
						retVal = oData.ToString();
					}
					else
					{
						retVal=String.Empty;
					}
					
				}
				catch
				{
					retVal = String.Empty;
				}	
		
				return retVal;
			}
		}

			
		/// <summary>
		/// special function for sSTringToUTF8 converrtion (pb of convert from utf16--unicode--to utf8)
		/// </summary>
		/// <param name="sIn"></param>
		/// <returns></returns>
		public static string sStringToUtf8(string sIn)
		{
			// Code page 65001 is UTF-8, so this is a UTF-8 encode and decode round trip of the
			// input.
			byte [] temp=System.Text.Encoding.GetEncoding(65001).GetBytes(sIn);
			return System.Text.Encoding.UTF8.GetString(temp);
		}

		public static char cCharToLower(char c)
		{
			// An empty result is impossible here, so indexing the first char is always valid.
			return c.ToString().ToLower()[0];
		}
		
		public static char cCharToLowerUnaccentued(char c)
		{
			return sSuppressAccents(c.ToString().ToLower())[0];
		}

		public static char cCharToUtf8(char c)
		{
			return sStringToUtf8(c.ToString())[0];
		}

		public static string sSuppressAccents(string text)
		{
			// Accented Latin letters are first reduced to their ASCII base letter, as the code
			// page's best-fit mapping does on Windows (Mono's code pages have no best fit); one
			// char stays one char.
			char[] folded = text.ToCharArray();
			for (int i = 0; i < folded.Length; i++)
			{
				string decomposed = char.IsSurrogate(folded[i]) ? null : folded[i].ToString().Normalize(NormalizationForm.FormD);
				if (decomposed != null && decomposed.Length > 1 && decomposed[0] < 128)
					folded[i] = decomposed[0];
			}
			// Characters with no match in code page 1251 become '?' replacement bytes, and the
			// ASCII decode turns any byte above 127 into '?'.
			byte[] temp = System.Text.Encoding.GetEncoding(1251).GetBytes(folded);
			string s = System.Text.Encoding.ASCII.GetString(temp);
			
			return s;
		}
		
		public static string GetRandomWord()
		{
			Random r=random;
			System.Text.StringBuilder sb=new StringBuilder();
			string str="abcdefghijklmnopqrstuvwxyz";
			// The bound is re-evaluated on every pass, so the word length varies with each random
			// draw; the minimum is three letters.
			for(int i=0;i<r.Next(7)+3;i++)
			{
				sb.Append(str[r.Next(str.Length)]);
			}
			return sb.ToString();
		}

		public static string GetWordKey(string input,LanguageMode searchLanguageMode)
		{
			string inputKey=input;
			// Latin keys fold case and accents so that variants compare equal; other modes keep
			// accents.
			if(searchLanguageMode==LanguageMode.Latin)
			{
				inputKey=inputKey.ToLower();
				inputKey=sSuppressAccents(inputKey);
			}
			else if(searchLanguageMode==LanguageMode.Chinese)
			{
				inputKey=sStringToUtf8(inputKey);
			}
			else if(searchLanguageMode==LanguageMode.International)
			{
				inputKey=sStringToUtf8(inputKey);
				inputKey=inputKey.ToLower();
			}
			return inputKey;
		}
		
		public static string[] GetRandomKeywords(int count)
		{
			return GetRandomKeywords(count,null);
		}

		public static string[] GetRandomKeywords(int count,string casse)
		{
			string[] retTab=new string[count];
			string word=string.Empty;
			for(int i=0;i<count;i++)
			{
				word=GetRandomWord();
				// Only the exact lowercase "upper" changes case; any other value leaves the words
				// lowercase.
				if(casse!=null && casse.Equals("upper"))
				{
					word=word.ToUpper();
				}
				retTab[i]=word;
			}
			return retTab;
		}

		
		public static string GetRandomText(int count)
		{
			System.Text.StringBuilder sb=new  System.Text.StringBuilder();
			
			// The text always ends with a space and can run one word past count.
			while(sb.Length<count)
			{
				sb.Append(GetRandomWord());
				sb.Append(" ");
			}
			return sb.ToString();
		}

	}
	
	
}
