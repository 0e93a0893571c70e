/*
 * Gives selected TypeNu values a distinct single-bit long mask, so callers can combine several
 * types into one value with bitwise OR and test membership with AND. The bit position comes from
 * the switch and is independent of the enum's own numeric values; for example, Competition (12)
 * gets bit 3, which gives the value 8.
 */
namespace com.dranelio.enums
{
    public static class TypeNuHelper
    {
        /// <summary>
        /// Return the importance value from a type id (typeNu value).
        /// </summary>
        /// <param name="t">The type id (TypeNu value).</param>
        /// <returns>The importance value from a type id (typeNu value).</returns>
        public static long GetImportance(TypeNu t)
        {
            int i;
            // Bit indexes 1 to 32 and 62 are each used once; if two cases shared an index, those
            // types would get the same mask and could not be told apart once combined.
            switch (t)
            {
                case TypeNu.Sport:
                    i = 1;
                    break;
                case TypeNu.Family:
                    i = 2;
                    break;
                case TypeNu.Competition:
                    i = 3;
                    break;
                case TypeNu.RecurringEvent:
                    i = 4;
                    break;
                case TypeNu.Event:
                    i = 5;
                    break;
                case TypeNu.Season:
                    i = 6;
                    break;
                case TypeNu.Country:
                    i = 7;
                    break;
                case TypeNu.Gender:
                    i = 8;
                    break;
                case TypeNu.Discipline:
                    i = 9;
                    break;
                case TypeNu.Round:
                    i = 10;
                    break;
                case TypeNu.Group:
                    i = 11;
                    break;
                case TypeNu.Match:
                    i = 12;
                    break;
                case TypeNu.Venue:
                    i = 13;
                    break;
                case TypeNu.StandingCategory:
                    i = 14;
                    break;
                case TypeNu.Blog:
                    i = 15;
                    break;
                case TypeNu.Topic:
                    i = 16;
                    break;
                case TypeNu.BlogPost:
                    i = 17;
                    break;
                case TypeNu.Player:
                    i = 18;
                    break;
                case TypeNu.Team:
                    i = 19;
                    break;
                case TypeNu.User:
                    i = 20;
                    break;
                case TypeNu.CatchUpVideo:
                    i = 21;
                    break;
                case TypeNu.Ply_Product:
                    i = 22;
                    break;
                case TypeNu.Slideshow:
                    i = 23;
                    break;
                case TypeNu.Story:
                    i = 24;
                    break;
                case TypeNu.UserVideo:
                    i = 25;
                    break;
                case TypeNu.Video:
                    i = 26;
                    break;
                case TypeNu.UserComment:
                    i = 27;
                    break;
                case TypeNu.SeoLetter:
                    i = 28;
                    break;
                case TypeNu.Channel:
                    i = 29;
                    break;
                case TypeNu.SeoDate:
                    i = 30;
                    break;
                case TypeNu.Tag:
                    i = 31;
                    break;
                case TypeNu.MenuItem:
                    i = 32;
                    break;
                // 62 is the highest bit that keeps a long positive, so 1L << 62 gives
                // 4611686018427387904.
                case TypeNu.AliasUrl:
                    i = 62;
                    break;
                // Unmapped types such as Agency, Picture or None get 0, which adds nothing to a
                // combined mask and never matches when ANDed.
                default:
                    return 0;
            }
            // The shift needs a long operand because indexes above 30 do not fit a positive int,
            // and with an int 1, C# masks the shift count to five bits, so 62 would become a shift
            // by 30. For example, MenuItem gives 1L << 32 = 4294967296.
            return (1L << i);
        }
    }
}
