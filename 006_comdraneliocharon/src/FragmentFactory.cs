namespace com.dranelio.charon
{
    /// <summary>
    /// Handles Fragment management.
    /// </summary>
    public class FragmentFactory : DictionaryFactory<Fragment>
    {
        /// <summary>
        /// Rows from this stored procedure are keyed by the FRG_ID column.
        /// </summary>
        protected override string SP_GET { get { return "PS_FRAGMENT_GET"; } }
        protected override string KEY { get { return "FRG_ID"; } }

        /// <summary>
        /// Initialises a new instance of FragmentFactory.
        /// </summary>
        public FragmentFactory()
        {
        }
    }
}
