/*
 * Carries the eight ids that tie a story to the program guide as plain auto-properties with no
 * change notification, unlike the other business classes here. The parameterless constructor
 * leaves every id at 0. The other sets all eight in one call, in the same order ToString prints
 * them.
 */
#region Using directives

using System.Runtime.Serialization;

#endregion

namespace com.dranelio.business.admin.epg
{
    /// <summary>
    /// Ids that link a story to the program guide: language, story, category, event, classification,
    /// sport, competition and family. A value of 0 or below means "none".
    /// </summary>
    [DataContract]
    public class AdminEpgStoryAssociationIds
    {
        #region Constructor

        public AdminEpgStoryAssociationIds()
        {
        }

        public AdminEpgStoryAssociationIds(int lanId, int stoId, int catId, int evtId, int claId, int spoId, int comId, int famId)
        {
            LanId = lanId;
            StoId = stoId;
            CatId = catId;
            EvtId = evtId;
            ClaId = claId;
            SpoId = spoId;
            ComId = comId;
            FamId = famId;
        }
        #endregion

        #region Properties

        [DataMember]
        public int LanId { get; set; }

        [DataMember]
        public int StoId { get; set; }

        [DataMember]
        public int CatId { get; set; }

        [DataMember]
        public int EvtId { get; set; }

        [DataMember]
        public int ClaId { get; set; }

        [DataMember]
        public int SpoId { get; set; }

        [DataMember]
        public int ComId { get; set; }

        [DataMember]
        public int FamId { get; set; }
        #endregion

        /// <summary>
        /// Prints every id after its label, zeros included, for example "LAN_ID=1 STO_ID=42
        /// CAT_ID=0 EVT_ID=0 CLA_ID=3 SPO_ID=7 COM_ID=0 FAM_ID=0".
        /// </summary>
        public override string ToString()
        {
            return string.Format("LAN_ID={0} STO_ID={1} CAT_ID={2} EVT_ID={3} CLA_ID={4} SPO_ID={5} COM_ID={6} FAM_ID={7}", LanId, StoId, CatId, EvtId, ClaId, SpoId, ComId, FamId);
        }
    }
}
