/*
 * Plain holder pairing a story id with a fixed position; it raises no change notifications and is
 * not a data contract, so its setters' equality checks only skip redundant writes.
 */
namespace com.dranelio.business.admin
{
    public class AdminFixedStoryInfos
    {
        private int _netsportId;
        private int _fixedPosition;

        public int NetsportId
        {
            get { return _netsportId; }
            set
            {
                if (value != _netsportId)
                {
                    _netsportId = value;
                }
            }
        }

        public int FixedPosition
        {
            get { return _fixedPosition; }
            set
            {
                if (value != _fixedPosition)
                {
                    _fixedPosition = value;
                }
            }
        }

        /// <summary>
        /// Only FixedPosition is set here; NetsportId stays 0 until assigned.
        /// </summary>
        public AdminFixedStoryInfos(int position)
        {
            FixedPosition = position;
        }
    }
}
