/*
 * Id and value pair, each serialized as a child element of Override.
 */
using System.Xml.Serialization;

namespace Talrotro.FunctionBuilder.Model.SimpleXmlRepresentation
{
    public class Override
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
