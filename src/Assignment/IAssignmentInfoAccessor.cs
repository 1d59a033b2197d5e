/*
 * Defines the station lookups on the assignment data. Each reports its outcome as a
 * UACSBuilderRtnCode and hands back the station through an out parameter, one lookup by connecting
 * client name and one by the station's own name.
 */
using System.Xml.Serialization;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Assignment;
namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Assignment
{
    public interface IAssignmentInfoAccessor
    {
        /// <summary>
        /// 接続先UACSStationを取得します
        /// </summary>
        /// <param name="hisStationName">接続元のHISStation名</param>
        /// <param name="connectionTargetServer">取得した接続先UACSStation</param>
        /// <returns>Success=取得成功、Failed時は理由次第でErrorCode</returns>
        UACSBuilderRtnCode GetConnectionTargetUACSServer(string hisStationName, out UACSStation connectionTargetServer);

        /// <summary>
        /// 窓割付情報を取得します
        /// </summary>
        /// <param name="uacsStationName">自Station名</param>
        /// <param name="targetServerAssignmentInfo">取得した窓割付情報</param>
        /// <returns>Success=取得成功、Failed時は理由次第でErrorCode</returns>
        UACSBuilderRtnCode GetUACSStationAssignmentInfo(string uacsStationName, out UACSStation targetServerAssignmentInfo);
    }
}
