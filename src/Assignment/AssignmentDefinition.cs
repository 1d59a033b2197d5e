/*
 * Models the station assignment XML. The root "Stations" element holds one FileDescription and any
 * number of repeated UACSStation elements, with no wrapping list element. Each station carries
 * attributes, a list of connecting clients and an optional nested "PairUACS" element of the same
 * type, so XmlSerializer reads the pair recursively. GetStationName and ConnectingClientsString
 * turn the client list into one display string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Assignment
{
    [XmlRoot("Stations")]
    public class AssignmentInfo
    {
        /// <summary>
        ///ファイルバージョン
        /// </summary>
        [XmlElement(ElementName = "FileDescription")]
        public FileDescription FileDescription { get; set; }

        [XmlElement("UACSStation")]
        public List<UACSStation> UACSStations { get; set; }

    }
    public class ConnectingClient
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "IPAddress")]
        public string IpAddress { get; set; }

        [XmlAttribute(AttributeName = "aliasName")]
        public string AliasName { get; set; }

        /// <summary>
        /// 表示用Station名取得(AliasName優先)
        /// </summary>
        /// <returns>表示用Station名</returns>
        public string GetStationName()
        {
            string result = this.Name;
            if (!string.IsNullOrEmpty(AliasName))
            {
                // With AliasName "A" and Name "S1" the result is "A(S1)". An empty or null alias
                // leaves the plain Name.
                result = this.AliasName + "(" + result + ")";
            }
            return result;
        }
    }

    public class UACSStation
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "ipAddress")]
        public string IpAddress { get; set; }

        /// <summary>
        /// This property has no attribute, so XmlSerializer uses a wrapping "ConnectingClients"
        /// element whose items are named "ConnectingClient" after the type.
        /// </summary>
        public List<ConnectingClient> ConnectingClients { get; set; }

        [XmlElement("PairUACS")]
        public UACSStation PairUACSStation { get; set; }

        public string Comment { get; set; }

        [XmlAttribute(AttributeName = "aliasName")]
        public string AliasName { get; set; }

        [XmlAttribute(AttributeName = "redundantIpAddress")]
        public string RedundantIpAddress { get; set; }

        [XmlAttribute(AttributeName = "redundantSubnetMask")]
        public string RedundantSubnetMask { get; set; }

        private const string separator = " ";

        /// <summary>
        /// 関連付け済みStation名一覧取得
        /// </summary>
        /// <returns>関連付け済みStation名の一覧</returns>
        public string ConnectingClientsString()
        {
            if (ConnectingClients == null)
            {
                return string.Empty;
            }
            // Null entries are skipped and the names are joined by single spaces. Clients "A(S1)"
            // and "S2" give "A(S1) S2". An empty list gives an empty string, as a null list does
            // above.
            List<string> stationNames = ConnectingClients.Where(x => x != null).Select(x => x.GetStationName()).ToList();
            return string.Join(separator, stationNames);
        }
    }
}
