using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    /// <summary>
    /// Definition classes for UAViewLyt.xml
    /// </summary>
    public class TimestampUnit
    {
        /// <summary>
        /// Only the exact text Millisecond enables millisecond timestamps.
        /// </summary>
        [XmlAttribute("MinimumUnit")]
        public string MinimumUnit { get; set; }
    }
}
