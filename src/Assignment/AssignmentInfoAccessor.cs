/*
 * Answers station and generation-time queries from the assignment XML at the path given to the
 * constructor. Each public query first calls ReadAssignmentXML, which reloads the file into
 * loadedDB, so nothing is cached between calls. ReadAssignmentXML turns loader exceptions into
 * UACSBuilderRtnCode values. On a failed load the out value is a placeholder (an empty UACSStation
 * or 0), so callers must check the return code before using it.
 */
using System;
using System.IO;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Assignment
{
    public class AssignmentInfoAccessor : IAssignmentInfoAccessor, IEngCommonInfoAccessor
    {
        /// <summary>
        /// 対象としているエンジニアリングデータベースファイルのフルパス
        /// </summary>
        private string targetEngDBFilePath;

        /// <summary>
        /// ロードされた割付情報XMLファイル
        /// </summary>
        private AssignmentInfo loadedDB;

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        /// <param name="_engDBFilePath">初期化対象とするDBファイルパス</param>
        public AssignmentInfoAccessor(string _engDBFilePath = null)
        {
            // The path may be null and is stored as given. Every query reads the file from this
            // path.
            this.targetEngDBFilePath = _engDBFilePath;
            this.loadedDB = null;
        }

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public AssignmentInfoAccessor()
        {
            // A call with no arguments binds to this constructor, because C# prefers the overload
            // that omits no optional arguments. The effect is the same null path.
            this.targetEngDBFilePath = null;
            this.loadedDB = null;
        }

        /// <summary>
        /// 接続先HISに向いているUACSStationを取得する
        /// </summary>
        /// <param name="connectionTargetServer">接続先HISに向いているUACSStation</param>
        /// <returns>正常終了したかどうか</returns>
        public UACSBuilderRtnCode GetConnectionTargetUACSServer(string hisStationName, out UACSStation connectionTargetServer)
        {
            // The file is reloaded on every call, so changes made to it between calls are picked
            // up.
            UACSBuilderRtnCode result = ReadAssignmentXML(this.targetEngDBFilePath);

            if (result != UACSBuilderRtnCode.Success)
            {
                // On failure the caller gets an empty station rather than null, so only the return
                // code tells the caller the lookup failed.
                connectionTargetServer = new UACSStation();
                return result;
            }

            // Returns the first station whose client list has an entry with a Name exactly equal
            // to hisStationName; alias names are not compared. Stations without a client list are
            // skipped. If nothing matches, the out value is null while the code is still Success.
            connectionTargetServer = this.loadedDB.UACSStations.Find(x => x.ConnectingClients != null && x.ConnectingClients.Exists(z => z.Name == hisStationName));

            return result;
        }



        /// <summary>
        /// UACSStation情報を取得する
        /// </summary>
        /// <returns>UACSStation情報</returns>
        public UACSBuilderRtnCode GetUACSStationAssignmentInfo(string uacsStationName, out UACSStation targetServerAssignmentInfo)
        {

            UACSBuilderRtnCode result = ReadAssignmentXML(this.targetEngDBFilePath);

            if (result != UACSBuilderRtnCode.Success)
            {
                targetServerAssignmentInfo = new UACSStation();
                return result;
            }

            // Matches on Name only, and the first match wins. If no station matches, the out value
            // is null with a Success code.
            targetServerAssignmentInfo = this.loadedDB.UACSStations.Find(x => x.Name == uacsStationName);

            return result;
        }

        /// <summary>
        /// Engineeringデータ生成日時を取得します。
        /// </summary>
        /// <param name="generationTime">生成日時</param>
        /// <returns>Success=取得成功、Failed時は理由次第でErrorCode</returns>
        public UACSBuilderRtnCode GetGenerationTime(out uint generationTime)
        {
            UACSBuilderRtnCode result = ReadAssignmentXML(this.targetEngDBFilePath);

            if (result != UACSBuilderRtnCode.Success)
            {
                generationTime = 0;
                return result;
            }

            // A file that loads but lacks a FileDescription element is reported as a format error.
            if (this.loadedDB.FileDescription == null)
            {
                generationTime = 0;
                return UACSBuilderRtnCode.ERROR_BadFormat;
            }

            // The stored ModifyTime is parsed as hexadecimal, so "0x6553f100" yields 1700000000.
            generationTime = this.loadedDB.FileDescription.ModifyTimeToInt();
            return result;
        }

        #region private_method

        /// <summary>
        /// 割付情報XMLを読み込み，オブジェクトに展開します
        /// </summary>
        /// <param name="filePath">取得するファイルのパス</param>
        private UACSBuilderRtnCode ReadAssignmentXML(string filePath)
        {
            try
            {
                // If loading throws, loadedDB keeps its earlier value, but every caller returns
                // before reading it.
                this.loadedDB = EngDefinitionXMLFileAccessor.LoadAssignmentInfo(this.targetEngDBFilePath);
                return UACSBuilderRtnCode.Success;
            }
            catch (FileNotFoundException)
            {
                return UACSBuilderRtnCode.ERROR_CannotFindFile;
            }
            catch (UnauthorizedAccessException)
            {
                return UACSBuilderRtnCode.ERROR_NoPermission;
            }
            catch (InvalidOperationException)
            {
                // XmlSerializer reports malformed XML as InvalidOperationException, so that case
                // becomes a format error.
                return UACSBuilderRtnCode.ERROR_BadFormat;
            }
            catch (InvalidDataException)
            {
                return UACSBuilderRtnCode.ERROR_UserInfoNotFound;
            }
            catch (DirectoryNotFoundException)
            {
                return UACSBuilderRtnCode.ERROR_DirectoryNotFound;
            }
            catch (Exception)
            {
                // Any exception not matched above becomes ERROR_Unexpected, so this method itself
                // never throws.
                return UACSBuilderRtnCode.ERROR_Unexpected;
            }
        }

        #endregion private_method

    }
}
