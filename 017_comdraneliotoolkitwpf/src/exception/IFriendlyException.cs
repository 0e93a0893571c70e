/*
 * Exception contract with a title, a friendly message and a detailed message, plus a DoLog call.
 */
namespace com.dranelio.toolkit.wpf.exception
{
    public interface IFriendlyException
    {

        
        string Title { get; set; }
        string FriendlyMessage { get; set; }
        string DetailedMessage { get; set; }


        


        void DoLog();
    }
}
