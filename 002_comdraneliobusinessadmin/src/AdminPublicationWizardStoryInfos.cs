/*
 * Carries what the publication wizard needs for one story: the story id, language, page priorities
 * and associated entity. The constructor assigns through the validating setters, so a negative id,
 * an unset language or null priorities makes construction throw. ToString flattens the priorities
 * into a readable line.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPublicationWizardStoryInfos
    {
        #region Fields

        private int _storyId;
        private AdminLanguage _language;
        private IEnumerable<AdminEntityPriority> _priorities;

        #endregion

        public AdminPublicationWizardStoryInfos(int storyId, AdminLanguage language, IEnumerable<AdminEntityPriority> priorities, IAdminReference associatedEntity)
        {
            // Checks run in assignment order, so StoryId is validated first, then Language, then
            // Priorities; the first failing check is the exception the caller sees.
            this.StoryId = storyId;
            this.Language = language;
            this.Priorities = priorities;
            // AssociatedEntity has no check, so null is accepted.
            AssociatedEntity = associatedEntity;
        }

        #region Properties
        [DataMember]
        public int StoryId
        {
            get
            {
                return _storyId;
            }
            set
            {
                // Zero is accepted and only negative ids throw; for example, -1 raises
                // ArgumentOutOfRangeException naming StoryId.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("StoryId", value, "Story Id must be positive");
                }

                _storyId = value;
            }
        }

        [DataMember]
        public AdminLanguage Language
        {
            get
            {
                return _language;
            }
            set
            {
                if (value == AdminLanguage.NotSet)
                {
                    throw new ArgumentOutOfRangeException("Language", value, "Language must be set to unpublish a story.");
                }

                _language = value;
            }
        }

        [DataMember]
        public IEnumerable<AdminEntityPriority> Priorities
        {
            get
            {
                return _priorities;
            }
            set
            {
                // The sequence reference itself is stored with no copy made, so later changes to
                // the source collection show through.
                if (value == null)
                {
                    throw new ArgumentNullException("Priorities");
                }

                _priorities = value;
            }
        }

        [DataMember]
        public IAdminReference AssociatedEntity { get; set; }

        #endregion

        public override string ToString()
        {
            string s = null;
            using (IEnumerator<AdminEntityPriority> enumerator = this._priorities.GetEnumerator())
            {
                int num = 0;
                // Joins the entries with ", ", so two priorities give text like "A order : 1, B
                // order : 2". With no priorities, s stays null and concatenates as empty.
                while (enumerator.MoveNext())
                {
                    if (num++ > 0)
                    {
                        s = s + ", ";
                    }
                    s = s + enumerator.Current.PagePriority.ToString() + " order : " + enumerator.Current.Order;
                }
            }
            return ("StoryId: " + this._storyId + " PagePriorities: [{0}]" + s);
        }
    }
}
