/*
 * Id and text of a page metadata pattern, read from a data row or left at defaults.
 */
using System.Data;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    public class PageMetadataPattern
    {

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Value { get; set; }

        public PageMetadataPattern()
        {

        }

        /// <summary>
        /// Both columns must be present and non-null, or the casts throw.
        /// </summary>
        public PageMetadataPattern(DataRow row)
        {
            Id = (int)row["PMP_ID"];
            Value = (string)row["PMP_VALUE_CH"];
        }

        public override string ToString()
        {
            return string.Format("Page Metadata Pattern : {0} - {1}", Id, Value);
        }

    }
}
