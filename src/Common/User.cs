/*
 * Serialized as an element whose text content is the user name, as in
 * SecuritySetting.AllowedUsers.
 */
using System;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common
{
    [Serializable]
    public class User
    {
        /// <summary>
        /// ユーザ名
        /// </summary>
        [XmlText]
        public string UserName { get; set; }
    }
}
