namespace com.dranelio.process.admin
{
    public class AdminVideoEncodingBAMProcess
    {
        public void AskEncodingProcessBAM(int videoId, com.dranelio.business.admin.AdminLanguage videoLanguage, com.dranelio.business.admin.AdminUserListable user) { }
    }
}
