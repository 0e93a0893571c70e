namespace com.dranelio.business.admin
{
    /// <summary>
    /// Side of a 1 vs 1 match, as stored in TeamPlayerAbandonned: 1 for the first team or player, 2 for the second.
    /// </summary>
    public enum PlayerParticipant
    : int
    {
        Team1 = 1,
        Team2 = 2
    }
}
