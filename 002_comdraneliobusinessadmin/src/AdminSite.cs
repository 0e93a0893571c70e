namespace com.dranelio.business.admin
{
  using System.Runtime.Serialization;
  using com.dranelio.enums;

  #region

  #endregion

  /// <summary>A simple class for creating an EDF site attribute.</summary>
  [DataContract]
  public class AdminSite
  {
    /// <summary>
    /// Explicit contract names keep the wire names fixed even if the properties are renamed.
    /// </summary>
    [DataMember(Name = "PartnerCode")]
    public string PartnerCode { get; set; }

    [DataMember(Name = "Language")]
    public AdminLanguage Language { get; set; }

  }
}
