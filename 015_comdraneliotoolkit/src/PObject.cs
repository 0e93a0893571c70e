/*
 * Base class that serializes its runtime type with XmlSerializer. ToXml returns the XML as a
 * string, and writes exception text into that string instead of throwing. ToXmlDocument serializes
 * into a memory stream and loads the result into an XmlDocument.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Summary description for PObject.
    /// </summary>
    public class PObject
    {
        public PObject()
        {
        }

        public string ToXml()
        {
            // GetType() uses the derived class, so the subclass's public members are serialized.
            XmlSerializer sr = new XmlSerializer(GetType());
            StringWriter sw = new StringWriter();
            try
            {
                sr.Serialize(sw, this);
            }
            catch (Exception e)
            {
                sw.WriteLine("Exception : " + e.Message);
                sw.WriteLine("Exception : " + e.InnerException.Message);
            }
            return sw.ToString();
        }

        /// <summary>
        /// Serialize l'objet en document XML.
        /// </summary>
        /// <returns></returns>
        public XmlDocument ToXmlDocument()
        {
            MemoryStream mStream = new MemoryStream();
            XmlSerializer xSrz = new XmlSerializer(GetType());
            // A null encoding makes XmlTextWriter write UTF-8.
            XmlTextWriter xWrite = new XmlTextWriter(mStream, null);
            xSrz.Serialize(xWrite, this);
            // The serializer leaves the stream positioned at its end, so it must be rewound before
            // Load reads it.
            mStream.Seek(0, SeekOrigin.Begin);
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(mStream);

            return xDoc;
        }
    }
}
