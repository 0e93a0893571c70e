using System.Xml.XPath;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Business object exchanged between layers, serializable to XML.
    /// </summary>
    public interface IESObject
    {
        string ToXml();

        IXPathNavigable ToXmlDocument();
    }
}
