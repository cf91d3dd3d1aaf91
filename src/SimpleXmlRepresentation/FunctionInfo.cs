/*
 * Root object of the simple XML form. It wraps one Function and can serialize itself to a string.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace Talrotro.FunctionBuilder.Model.SimpleXmlRepresentation
{
    [Serializable()]
    [XmlRoot(Namespace = "http://www.talrotro.com/FunctionBuilder/SimpleXml")]
    public class FunctionInfo
    {
        /// <summary>
        /// Serializes with XmlSerializer over the runtime type into a StringWriter, and closes the
        /// writer before reading the builder. Because StringWriter reports UTF-16, the XML
        /// declaration names utf-16.
        /// </summary>
        public string GetXmlString()
        {
            XmlSerializer ser = new XmlSerializer(this.GetType());
            StringBuilder sb = new StringBuilder();
            StringWriter writer = new StringWriter(sb);
            ser.Serialize(writer, this);
            writer.Close();
            return sb.ToString();
        }

        public Function Function { get; set; }
    }
}
