/*
 * Gives data-contract admin classes a shared PropertyChanged event, which subclasses fire through
 * a protected helper with arguments they supply.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public abstract class BaseAdminPropertyChanged : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // The null check skips the call when no handler is subscribed.
            if (PropertyChanged != null) PropertyChanged(this, eventArgs);
        }
        #endregion
    }
}
