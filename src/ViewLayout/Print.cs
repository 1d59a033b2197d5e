using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    /// <summary>
    /// Definition classes for UAViewLyt.xml
    /// </summary>
    public class Print
    {
        /// <summary>
        /// Only the exact text Allow permits printing.
        /// </summary>
        [XmlAttribute("Enable")]
        public string Enable { get; set; }
    }
}
