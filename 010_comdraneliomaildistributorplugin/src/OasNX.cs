/*
 * Stamps each cloned message with one random whole number, written into every $name$ placeholder
 * given to the constructor.
 */
using System;
using com.dranelio.mail.shared;

namespace com.dranelio.mail.distributor.plugins
{
    public class OasNX : AbstractPlugin
    {
        /// <summary>
        /// Scale for NextDouble, giving values from 0 to 2^31; for example 0.5 yields "1073741824".
        /// </summary>
        private static readonly double MAX = Math.Pow(2, 31);
        /// <summary>
        /// Shared by all instances, so every message draws the next value from one sequence.
        /// </summary>
        private static Random _randomizator = new Random();

        private string[] _positions;

        public override PluginMode ProcessMode
        {
            get { return PluginMode.EachMail; }
        }


        public OasNX(string[] Position)
        {
            _randomizator.NextDouble();
            _positions = Position;
        }

        private static string BuildUniqueNX()
        {
            return Math.Round(_randomizator.NextDouble()*MAX).ToString();
        }

        public override AbstractMailMessage Transform(AbstractMailMessage message)
        {
            var newMessage = message.Clone() as AbstractMailMessage;
            // Drawn once per message, so all placeholders in one body get the same number.
            string unique = BuildUniqueNX();
            foreach (string position in _positions)
            {
                newMessage.BodyHTML = newMessage.BodyHTML.Replace("$" + position + "$", unique);
            }
            return newMessage;
        }
    }
}
