/*
 * Maps a nullable integer coverage code to an IsgCoverageType and answers two yes/no live
 * questions from the same code ranges: 1–6, 7–14 and 15–21. The boolean checks repeat these range
 * bounds rather than calling GetIsgCoverageType, so moving a boundary in one method needs the same
 * change in the others to keep them aligned.
 */
namespace com.dranelio.enums
{
    public static class IsgCoverageTypeHelper
    {
        public static IsgCoverageType GetIsgCoverageType(int? issValue)
        {
            if (!issValue.HasValue)
            {
                return IsgCoverageType.None;
            }
            if (issValue == 0)
            {
                return IsgCoverageType.Unknown;
            }
            if (issValue >= 1 && issValue <= 6)
            {
                return IsgCoverageType.LiveWithStats;
            }
            if (issValue >= 7 && issValue <= 14)
            {
                return IsgCoverageType.LiveWithGoalScorersAndRedCards;
            }
            if (issValue >= 15 && issValue <= 21)
            {
                return IsgCoverageType.Live;
            }
            // Reached for negative codes and for codes above 21; for example, 22 or -3 both give
            // NotLive.
            return IsgCoverageType.NotLive;
        }


        /// <summary>
        /// True exactly when GetIsgCoverageType would return one of its three live buckets; null,
        /// 0, negatives and values above 21 give false.
        /// </summary>
        public static bool IsLive(int? issValue)
        {
            bool isLive = false;

            // If there is a value then
            if (issValue.HasValue)
            {
                // If ISS value BETWEEN 1 AND 21 then it is Live
                if (issValue >= 1 && issValue <= 21)
                    isLive = true;
            }
            return isLive;
        }


        /// <summary>
        /// The range 1 to 14 spans both the LiveWithStats and the LiveWithGoalScorersAndRedCards
        /// buckets, so codes 15 to 21 count as live elsewhere but return false here.
        /// </summary>
        public static bool IsLiveWithScorersAndRedCards(int? issValue)
        {
            bool isLiveWithScorersAndRedCards = false;

            // If there is a value then
            if (issValue.HasValue)
            {
                // If ISS value BETWEEN 1 AND 14 then it is Live
                if (issValue >= 1 && issValue <= 14)
                    isLiveWithScorersAndRedCards = true;
            }
            return isLiveWithScorersAndRedCards;
        }
    }
}
