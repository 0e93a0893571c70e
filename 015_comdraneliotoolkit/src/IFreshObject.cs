namespace com.dranelio.toolkit
{
    /// <summary>
    /// Object that tells how fresh its data is.
    /// </summary>
    public interface IFreshObject
    {
        int ComputeFreshness();
    }
}
