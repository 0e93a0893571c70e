/*
 * Rewrites the HTML body of a cloned message using link mappings carried by each recipient.
 * Transform walks the clone's recipients and, for each one with user info, passes that info to
 * TransformBody. TransformBody reads a "mode" entry and a "links" dictionary from the info. Each
 * recipient's replacements apply to the body left by the previous one, so with several recipients
 * the mappings stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.dranelio.mail.shared;

namespace com.dranelio.mail.distributor.plugins
{
    public class NewsletterPlugin : AbstractPlugin
    {
        public override PluginMode ProcessMode
        {
            get { return PluginMode.EachMail; }
        }

        public override AbstractMailMessage Transform(AbstractMailMessage message)
        {
            var newMessage = message.Clone() as AbstractMailMessage;
            if (newMessage != null && newMessage.To.Count > 0)
            {
                foreach (AbstractMailAddress item in newMessage.To)
                {
                    if (item.UserInfos != null)
                    {
                        newMessage.BodyHTML = TransformBody(item.UserInfos, newMessage.BodyHTML);
                    }
                }
            }
            return newMessage;
        }

        /// <summary>
        /// Applies every key-to-value pair of the "links" entry in dictionary order; with a missing
        /// or empty entry the body comes back unchanged.
        /// </summary>
        private string TransformBody(Hashtable infos, string body)
        {
            string s = body;
            ReplaceMode mode = ReplaceMode.String;
            string replaceModeString = (string) infos["mode"];
            if (!String.IsNullOrEmpty(replaceModeString))
            {
                try
                {
                    // Parsing ignores case, so "regex" or "REGEX" selects Regex, and any
                    // unrecognised value falls back to plain string replacement.
                    mode = (ReplaceMode) Enum.Parse(typeof (ReplaceMode), replaceModeString, true);
                }
                catch
                {
                    mode = ReplaceMode.String;
                }
            }

            var dictionary = infos["links"] as Dictionary<string, string>;
            if (dictionary != null && dictionary.Count > 0)
            {
                foreach (var kpv in dictionary)
                {
                    if (mode == ReplaceMode.Regex)
                    {
                        // In Regex mode keys are patterns and values may use substitutions such as
                        // $1.
                        s = Regex.Replace(s, kpv.Key, kpv.Value);
                    }
                    else
                    {
                        s = s.Replace(kpv.Key, kpv.Value);
                    }
                }
            }
            return s;
        }

        private enum ReplaceMode
        {
            String,
            Regex
        }
    }
}
