/*
 * Serializable function record made of an id plus parameter and override lists. XmlElement makes
 * each list item a repeated Parameter or Override element directly under the function, with no
 * wrapper element.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Model.SimpleXmlRepresentation
{
    public class Function
    {
        /// <summary>
        /// Both lists start empty so builders can Add to them without null checks.
        /// </summary>
        public Function()
        {
            this.Parameters = new List<Parameter>();
            this.Overrides = new List<Override>();
        }

        public string Id { get; set; }

        [XmlElement("Parameter")]
        public List<Parameter> Parameters { get; set; }

        [XmlElement("Override")]
        public List<Override> Overrides { get; set; }
    }
}
