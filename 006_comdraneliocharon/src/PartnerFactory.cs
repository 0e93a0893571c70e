namespace com.dranelio.charon
{
    /// <summary>
    /// Handles Partner management.
    /// </summary>
    public class PartnerFactory : DictionaryFactory<Partner>
    {
        /// <summary>
        /// Rows from this stored procedure are keyed by the PAR_ID column.
        /// </summary>
        protected override string SP_GET { get { return "PS_PARTNER_GET"; } }
        protected override string KEY { get { return "PAR_ID"; } }

        /// <summary>
        /// Initialises a new instance of PartnerFactory.
        /// </summary>
        public PartnerFactory()
        {
        }
    }
}
