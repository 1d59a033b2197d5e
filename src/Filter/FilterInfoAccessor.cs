/*
 * Reads the filter definition XML at the path given on construction and reports its generation
 * time. GetGenerationTime reloads the file into loadedDB on every call, then takes the time from
 * its FileDescription. Each failure comes back as a result code with the time set to 0, not as an
 * exception.
 */
using System;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Data;
using System.IO;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter
{
    public class FilterInfoAccessor : IEngCommonInfoAccessor
    {
        private string targetEngDBFilePath;
        private FilterDefinitions loadedDB;

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_engDBFilePath"></param>
        public FilterInfoAccessor(string _engDBFilePath = null)
        {
            targetEngDBFilePath = _engDBFilePath;
            loadedDB = null;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FilterInfoAccessor()
        {
            // A call with no argument binds to this constructor, not the optional-parameter one,
            // because C# prefers an overload that needs no default value; both leave the path
            // null.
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
            // read Filter.xml
            UACSBuilderRtnCode rtn = ReadFilterXML(targetEngDBFilePath);
            // A failed load leaves loadedDB as it was, possibly null or from an earlier read, so
            // it is not touched on this path.
            if (rtn != UACSBuilderRtnCode.Success)
            {
                generationTime = 0;
                return rtn;
            }

            // check FileDescription
            if (this.loadedDB.FileDescription == null)
            {
                generationTime = 0;
                // A loaded file without FileDescription is reported as bad format.
                return UACSBuilderRtnCode.ERROR_BadFormat;
            }
            generationTime = this.loadedDB.FileDescription.ModifyTimeToInt();

            return rtn;
        }
        #endregion

        #region Other Functions
        /// <summary>
        /// Read the filter definition XML file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private UACSBuilderRtnCode ReadFilterXML(string filePath)
        {
            // Each listed exception type maps to its own code and anything else to
            // ERROR_Unexpected, so load exceptions do not escape; the general catch has to stay
            // last.
            try
            {
                loadedDB = EngDefinitionXMLFileAccessor.LoadFilterInfo(this.targetEngDBFilePath);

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
                return UACSBuilderRtnCode.ERROR_Unexpected;
            }
        }
        #endregion
    }
}
