/*
 * Loads and saves the UACS engineering XML definition files as typed objects: the view layout, the
 * column and detail-area attribute lists, assignment, filter and suppression group data. Each
 * public method first resolves a file path through GetProductFilePath, then hands it to a new
 * XMLEngDataSerializer, which reads or writes the whole file in one call. A non-empty path
 * argument is taken as the complete file path. Otherwise the path is the deployment folder found
 * through the registry plus the fixed file name. Path resolution runs before each try block, and
 * read or write exceptions are rethrown, so callers receive exceptions of the type first raised.
 */
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Assignment;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Data;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SuppressionGroup.Data;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout;
using Welbetor.IA.iPCS.CENTUMVP.UACS.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider
{
    
    /// <summary>
    /// Provides ability to Read/Write all kinds of XML definition fils related to Engineerig's DB build process.
    /// </summary>
    public static class EngDefinitionXMLFileAccessor
    {
        #region ---------- Constants

        /// <summary>
        /// File names joined to the deployment folder when no explicit path is given; only the two
        /// attribute-list names are public.
        /// </summary>
        private static readonly string VIEW_LAYOUT_File_Name = "UAViewLyt.xml";
        public static readonly string VIEW_LAYOUT_Column_Description_File_Name = "ViewLayoutColumnAttrNameList.xml";
        public static readonly string VIEW_LAYOUT_Detail_Area_Attr_Name_File_Name = "ViewLayoutDetailAreaAttrNameList.xml";
        private static readonly string ASSIGNMENT_File_Name = "UAAsgn.xml";
        private static readonly string Filter_File_Name = "UAFilter.xml";
        private static readonly string SuppressionGroup_File_Name = "UASupGr.xml";

        #endregion

        #region ---------- ViewLayout.XML

        /// <summary>
        /// Load View Layout definition data form xml file
        /// </summary>
        /// <returns>View Layuot definition data</returns>
        public static ViewLayoutDB LoadViewLayoutDB(string testTargetFilePath = null)
        {
            // Resolved outside the try, so a failure to find the install folder reaches the caller
            // directly, the same way a read failure does.
            string filePath = GetProductFilePath(testTargetFilePath, VIEW_LAYOUT_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                // FileNotFoundException, DirectoryNotFoundException, UnauthorizedAccessException
                // and the InvalidOperationException XmlSerializer raises for malformed XML all
                // pass to the caller; LayoutInfoReader turns them into return codes.
                return serializer.ReadXMLEngData<ViewLayoutDB>(filePath);
            }
            catch (Exception e)
            {
                // Rethrows whatever the serializer raised; every load and save method below
                // follows the same pattern.
                throw e;
            }
        }

        /// <summary>
        /// Load Attribute Name list which can be appeared in each column in the Alarm Message view, Historical Message window, Suppression Message view and Shelving Message view
        /// </summary>
        /// <returns>definition data</returns>
        public static AlarmAttrDispInfos LoadViewLayoutColumnAttrNameList(string testTargetFilePath = null)
        {
            // Same path rule: a test path replaces the deployed file entirely, including its name.
            string filePath = GetProductFilePath(testTargetFilePath, VIEW_LAYOUT_Column_Description_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                return serializer.ReadXMLEngData<AlarmAttrDispInfos>(filePath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Load Attribute Name list which can be appeared in the Detail view area in the Alarm Message view
        /// </summary>
        /// <returns>definition data</returns>
        public static AlarmAttrDispInfos LoadViewLayoutDetailAreaAttrNameList(string testTargetFilePath = null)
        {
            string filePath = GetProductFilePath(testTargetFilePath, VIEW_LAYOUT_Detail_Area_Attr_Name_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                return serializer.ReadXMLEngData<AlarmAttrDispInfos>(filePath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// A null or empty argument reads the deployed column list file; the result maps each
        /// attribute id to its text in the current UI language.
        /// </summary>
        public static Dictionary<string, string> GetAttributeNameDisplayNameMap(string targetColumnInfFilePath)
        {
            var alarmAttrDispInfos = LoadViewLayoutColumnAttrNameList(targetColumnInfFilePath);
            // ToDictionary throws ArgumentException when two entries share an Id and
            // ArgumentNullException when an Id is missing; an entry with no description for the
            // current language maps to an empty string.
            return alarmAttrDispInfos.AlarmAttrDispInfo.ToDictionary(x => x.Id, x => x.AttrName);
        }

        #endregion

        #region ---------- Assignment.XML

        /// <summary>
        /// Load Assignment definition data form xml file
        /// </summary>
        /// <returns>Assignment definition data</returns>
        public static AssignmentInfo LoadAssignmentInfo(string targetFilePath)
        {
            // The argument may still be null or empty, which selects the deployed UAAsgn.xml.
            string filePath = GetProductFilePath(targetFilePath, ASSIGNMENT_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                return serializer.ReadXMLEngData<AssignmentInfo>(filePath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Replaces the whole target file with the serialized AssignmentInfo; the result is true
        /// whenever no exception is thrown.
        /// </summary>
        public static bool SaveAssignmentInfo(string targetFilePath, AssignmentInfo targetDB)
        {
            string filePath = GetProductFilePath(targetFilePath, ASSIGNMENT_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                return serializer.WriteXMLEngData<AssignmentInfo>(filePath, targetDB);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region ---------- Filter.XML

        /// <summary>
        /// Load Filter defnition data from UAFilter.xml
        /// </summary>
        /// <param name="targetFilePath"></param>
        /// <returns>Filter definition data</returns>
        public static FilterDefinitions LoadFilterInfo(string targetFilePath)
        {
            // A null or empty path reads the deployed UAFilter.xml.
            string filePath = GetProductFilePath(targetFilePath, Filter_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                return serializer.ReadXMLEngData<FilterDefinitions>(filePath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        public static bool SaveFilterInfo(string targetFilePath, FilterDefinitions targetDB)
        {
            // Overwrites the target file with the full filter set; nothing is merged with earlier
            // file contents.
            string filePath = GetProductFilePath(targetFilePath, Filter_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                return serializer.WriteXMLEngData<FilterDefinitions>(filePath, targetDB);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region ---------- SuppressionGroup.XML

        /// <summary>
        /// Load SuppressionGroup definnition info from UASupGr.xml
        /// The definitoin file is generated in the build phase by AlarmSupervision form Engineering folder.
        /// </summary>
        public static SuppressionGroupDefinitions LoadSuppressionGroupInfo(string targetFilePath)
        {
            // A null or empty path reads the deployed UASupGr.xml.
            string filePath = GetProductFilePath(targetFilePath, SuppressionGroup_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                return serializer.ReadXMLEngData<SuppressionGroupDefinitions>(filePath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Overwrites the target file with the full suppression group set; returns true unless the
        /// write throws.
        /// </summary>
        public static bool SaveSuppressionGroupInfo(string targetFilePath, SuppressionGroupDefinitions targetDB)
        {
            string filePath = GetProductFilePath(targetFilePath, SuppressionGroup_File_Name);
            try
            {
                var serializer = new XMLEngDataSerializer();
                return serializer.WriteXMLEngData<SuppressionGroupDefinitions>(filePath, targetDB);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region ---------- File path utilities

        /// <summary>
        /// An explicit path is used as the full file path and fileName is ignored, so a test can
        /// point at a file with any name.
        /// </summary>
        private static string GetProductFilePath(string targetFilePath, string fileName)
        {
            if (!string.IsNullOrEmpty(targetFilePath))
            {
                // For Unit Test use
                return targetFilePath;
            }

            // Example: with the registry value Top set to C:\Prog, fileName UAFilter.xml gives
            // C:\Prog\HIS\database\UACS\database\UAFilter.xml.
            return GetDownloadedUACSEngDBFilePath(fileName);
        }

        private static string GetDownloadedUACSEngDBFilePath(string fileName)
        {
            // A new provider is created on every call, so the registry is read each time a path is
            // resolved.
            IProductInformationProvider productInformationProvider = new ProductInformationProviderForCENTUM();
            return Path.Combine(productInformationProvider.DownloadedFileDeploymentFolderForUACS, fileName);
        }

        #endregion

    }
    
}
