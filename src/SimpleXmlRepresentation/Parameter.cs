/*
 * Parameter record whose values serialize as repeated Value elements. The constructor starts the
 * list empty so values can be added directly.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Model.SimpleXmlRepresentation
{
    public class Parameter
    {
        public Parameter()
        {
            this.Values = new List<string>();
        }

        public string Id { get; set; }

        [XmlElement("Value")]
        public List<string> Values { get; set; }
    }
}
