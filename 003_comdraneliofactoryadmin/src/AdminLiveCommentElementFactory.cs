/*
 * Abstract contract for per-type live-comment element factories: fill one element for a given
 * language, or save one.
 */
using com.dranelio.business.admin;

namespace com.dranelio.factory.admin
{
    public abstract class AdminLiveCommentElementFactory
    {
        #region Methods
        internal abstract void FillLiveCommentElement(AdminLiveComment comment, AdminLanguage language);
        internal abstract void SaveLiveCommentElement(AdminLiveComment comment);
        #endregion
    }
}
