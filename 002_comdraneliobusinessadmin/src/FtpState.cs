namespace com.dranelio.business.admin
{
    /// <summary>
    /// State of a video's FTP transfer, held by AdminVideoEntity.CurrentFtpState for the client to bind to.
    /// It is not serialized.
    /// </summary>
    public class FtpState : BaseAdminPropertyChanged
    {
    }
}
