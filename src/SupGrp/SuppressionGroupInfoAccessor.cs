/*
 * Reads the suppression group definition XML and reports its generation time. Each
 * GetGenerationTime call reloads the file into loadedDB and reads the time from its
 * FileDescription. On any failure the out value is 0, and only the result code tells what went
 * wrong.
 */
using System;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SuppressionGroup.Data;
namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SupGrp
{
    public class SuppressionGroupInfoAccessor : IEngCommonInfoAccessor
    {
        private string targetEngDBFilePath;
        private SuppressionGroupDefinitions loadedDB;

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_engDBFilePath"></param>
        public SuppressionGroupInfoAccessor(string _engDBFilePath = null)
        {
            // The path is only stored; nothing is read until GetGenerationTime runs, so a bad path
            // surfaces there as a result code.
            targetEngDBFilePath = _engDBFilePath;
            loadedDB = null;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SuppressionGroupInfoAccessor()
        {
            targetEngDBFilePath = null;
            loadedDB = null;
        }
        #endregion

        #region ACCESSOR METHOD
        /// <summary>
        /// Get Generation Time
        /// </summary>
        /// <param name="generationTime">Generation Time</param>
        /// <returns>Result Code</returns>
        public UACSBuilderRtnCode GetGenerationTime(out uint generationTime)
        {
            // read Suppression Group.xml
            UACSBuilderRtnCode rtn = ReadSuppressionGroupXML(targetEngDBFilePath);
            // The load's code is passed through unchanged, for example ERROR_CannotFindFile for a
            // missing file. loadedDB is not read, since a failed load leaves it as before.
            if (rtn != UACSBuilderRtnCode.Success)
            {
                generationTime = 0;
                return rtn;
            }

            // check FileDescription
            if (this.loadedDB.FileDescription == null)
            {
                generationTime = 0;
                return UACSBuilderRtnCode.ERROR_BadFormat;
            }
            generationTime = this.loadedDB.FileDescription.ModifyTimeToInt();
            // rtn can only be Success here, since every failure returned above.
            return rtn;
        }
        #endregion

        #region Other Functions
        /// <summary>
        /// Read the suppression group definition XML file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private UACSBuilderRtnCode ReadSuppressionGroupXML(string filePath)
        {
            try
            {
                loadedDB = EngDefinitionXMLFileAccessor.LoadSuppressionGroupInfo(filePath);

                return UACSBuilderRtnCode.Success;
            }
            catch (System.IO.FileNotFoundException)
            {
                return UACSBuilderRtnCode.ERROR_CannotFindFile;
            }
            catch (UnauthorizedAccessException)
            {
                return UACSBuilderRtnCode.ERROR_NoPermission;
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException from loading is reported as bad format, and an
                // InvalidDataException as ERROR_UserInfoNotFound. These two types are unrelated,
                // so their order does not matter.
                return UACSBuilderRtnCode.ERROR_BadFormat;
            }
            catch (System.IO.InvalidDataException)
            {
                return UACSBuilderRtnCode.ERROR_UserInfoNotFound;
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                return UACSBuilderRtnCode.ERROR_DirectoryNotFound;
            }
            catch (Exception)
            {

                // Any other exception becomes ERROR_Unexpected, so nothing escapes to the caller;
                // this catch must stay after the specific ones.
                return UACSBuilderRtnCode.ERROR_Unexpected;
            }
        }
        #endregion
    }
}
