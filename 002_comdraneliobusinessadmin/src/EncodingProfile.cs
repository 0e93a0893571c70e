/*
 * Describes an encoding profile and decides whether it applies to a given video. The constructor
 * starts every list empty, so MatchStoryLanguage works on a new instance without setup. An Avid
 * profile matches only videos whose CreateInternationalAvidVideo is true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System;

namespace com.dranelio.business.admin
{
	public class EncodingProfile
	{
		public string Name
		{
			get;
			set;
		}

		public int? FormatId
		{
			get;
			set;
		}

		public int? BitRate
		{
			get;
			set;
		}

		public int? Width
		{
			get;
			set;
		}

		public int? Height
		{
			get;
			set;
		}

		public string Extension
		{
			get;
			set;
		}

		public bool IsAvidProfile
		{
			get;
			set;
		}

		public IEnumerable<XElement> CommonPrePartners
		{
			get;
			set;
		}

		public List<ContextPartner> Partners
		{
			get;
			set;
		}

		public IEnumerable<XElement> CommonPostPartners
		{
			get;
			set;
		}

		public List<AdminLanguage> StoryLanguages
		{
			get;
			set;
		}

		public EncodingProfile()
		{
			this.StoryLanguages = new List<AdminLanguage>();
			this.Partners = new List<ContextPartner>();
			this.CommonPostPartners = new List<XElement>();
			this.CommonPrePartners = new List<XElement>();
		}

		public bool MatchVideo(AdminVideoEntity vid)
		{
			if (IsAvidProfile)
			{
				return vid.CreateInternationalAvidVideo == true;
			}

			// A non-Avid profile matches when any story's language is in StoryLanguages; a video
			// with no stories gives false.
			return vid.Stories.Any(s => MatchStoryLanguage(s.Language));
		}

		public bool MatchStoryLanguage(AdminLanguage lang)
		{
			return this.StoryLanguages.Contains(lang);
		}
	}
}
