/*
 * Abstracts user dialogs: one-way notifications and confirmations that return a bool.
 */
namespace com.dranelio.oxygen.helper {
    
    
    public interface IMsgBoxService {
        
        void ShowNotification(string title, string message);
        
        bool AskForConfirmation(string message);
    }
}
