/*
 * Data carriers for Ajax replies: a shared status, message, parameters and redirect target, with
 * the payload held either as an untyped object or as a typed generic field.
 */
namespace com.dranelio.toolkit
{
    /// <summary>
    /// Base for all Ajax Response
    /// </summary>
    [System.Serializable]
    public abstract class BaseAjaxResponse
    {
        /// <summary>
        /// Numeric success flag, 0 by default until a caller sets it.
        /// </summary>
        public byte Success = 0;
        public string Message = string.Empty;
        public string Params = string.Empty;
        public string Redirect = string.Empty;
    }

    [System.Serializable]
    public class AjaxResponse : BaseAjaxResponse
    {
        public object Obj;
    }


    [System.Serializable]
    public class AjaxResponse<T> : BaseAjaxResponse
    {
        public T Obj;
    }
    
}
