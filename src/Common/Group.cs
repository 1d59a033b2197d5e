/*
 * Serialized as an element whose text content is the group name, as in
 * SecuritySetting.AllowedGroups.
 */
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common
{
    [Serializable]
    public class Group
    {
        /// <summary>
        /// グループ名
        /// </summary>
        [XmlText]
        public string Name { get; set; }
    }
}
