/*
 * Reads the view layout file and turns one user's settings for one view type into an ILayoutInfo,
 * reporting failures as UACSBuilderRtnCode values instead of exceptions. The public GetLayoutInfo
 * reloads the file into layoutDB on every call. It finds the user's entry and that user's group
 * entry, overlays the user's non-empty settings onto the group's, and converts the result. The
 * private helpers signal a missing user or group with InvalidDataException and any other failure
 * with InvalidOperationException, and the public methods map these to return codes.
 * GetGenerationTime uses the same loading and mapping to report the file's generation time.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    public class LayoutInfoReader : ILayoutInfoReader, IEngCommonInfoAccessor
    {
        /// <summary>
        /// Compared exactly and case-sensitively; any Print or ExportToCSV value other than Allow
        /// means not allowed.
        /// </summary>
        private readonly string PermissiveValue_Allow = "Allow";
        private readonly string TimeStampUnit_Millisecond = "Millisecond";
        private readonly string Language_Japanese = "ja-JP";
        private readonly string Text_None = "(NONE)";

        /// <summary>
        /// Maps each ViewType to the type attribute text of a View element in the layout file.
        /// </summary>
        private readonly Dictionary<ViewType, string> ViewTypeMap = new Dictionary<ViewType, string>
        {
            {ViewType.AlarmMessageView, "Alarm View"},
            {ViewType.HistoricalMessageWindow, "Historical Window"}, 
            {ViewType.ShelvedMessageView, "Shelving View"}, 
            {ViewType.SuppressedMessageView, "Suppression View"}
        };

        private string targetEngDBFilePath;
        /// <summary>
        /// Holds the most recently loaded file; each public call replaces it before the private
        /// helpers read it.
        /// </summary>
        private ViewLayoutDB layoutDB;

        /// <summary>
        /// A null or empty path reads the deployed UAViewLyt.xml; any other value is used as the
        /// file path.
        /// </summary>
        public LayoutInfoReader(string _engDBFilePath = null)
        {
            this.targetEngDBFilePath = _engDBFilePath;
            layoutDB = null;
        }

        public UACSBuilderRtnCode GetLayoutInfo(string userName, ViewType viewType, out ILayoutInfo layoutInfo)
        {
            // Defaults are assigned first, so every failure code below still leaves a usable
            // layoutInfo. This call sits outside the try, so a ViewType without defaults throws to
            // the caller.
            layoutInfo = new LayoutInfo(viewType);
            try
            {
                layoutDB = EngDefinitionXMLFileAccessor.LoadViewLayoutDB(targetEngDBFilePath);

                // the file exists but its contents are empty(NULL).
                if (layoutDB.ViewSettings.Count == 0)
                {
                    // Success with the defaults.
                    return UACSBuilderRtnCode.Success;
                }

                // Any error during merging or conversion arrives as InvalidOperationException and
                // yields ERROR_BadFormat with defaults; a missing user or group gives
                // ERROR_UserInfoNotFound.
                layoutInfo = GetLayoutInfo(userName, viewType);
                return UACSBuilderRtnCode.Success;
            }
            catch (FileNotFoundException)
            {
                // DirectoryNotFoundException is not a FileNotFoundException, so a missing folder
                // reaches its own handler below.
                return UACSBuilderRtnCode.ERROR_CannotFindFile;
            }
            catch (System.UnauthorizedAccessException)
            {
                return UACSBuilderRtnCode.ERROR_NoPermission;
            }
            catch (System.InvalidOperationException)
            {
                // XmlSerializer also throws InvalidOperationException for malformed XML.
                return UACSBuilderRtnCode.ERROR_BadFormat;
            }
            catch (InvalidDataException)
            {
                // Raised by the private GetLayoutInfo when the user or the user's group has no
                // entry.
                return UACSBuilderRtnCode.ERROR_UserInfoNotFound;
            }
            catch (DirectoryNotFoundException)
            {
                return UACSBuilderRtnCode.ERROR_DirectoryNotFound;
            }
            catch (System.Exception)
            {
                return UACSBuilderRtnCode.ERROR_Unexpected;
            }
        }

        /// <summary>
        /// Unlike GetLayoutInfo, an empty settings list gives ERROR_BadFormat, as malformed XML does.
        /// </summary>
        public UACSBuilderRtnCode GetGenerationTime(out uint generationTime)
        {
            // Zero is what the caller sees on every failure path.
            generationTime = 0;
            try
            {
                layoutDB = EngDefinitionXMLFileAccessor.LoadViewLayoutDB(targetEngDBFilePath);

                if (layoutDB.ViewSettings.Count == 0)
                {
                    return UACSBuilderRtnCode.ERROR_BadFormat;
                }

                // The settings are present but the FileDescription element is absent, which also
                // counts as a bad format.
                if (layoutDB.FileDescription == null)
                {
                    generationTime = 0;
                    return UACSBuilderRtnCode.ERROR_BadFormat;
                }

                generationTime = layoutDB.FileDescription.ModifyTimeToInt();
                return UACSBuilderRtnCode.Success;
            }
            catch (FileNotFoundException)
            {
                return UACSBuilderRtnCode.ERROR_CannotFindFile;
            }
            catch (System.UnauthorizedAccessException)
            {
                return UACSBuilderRtnCode.ERROR_NoPermission;
            }
            catch (System.InvalidOperationException)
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
            catch (System.Exception)
            {
                return UACSBuilderRtnCode.ERROR_Unexpected;
            }
        }

        /// <summary>
        /// Returns the merged settings of the named user and that user's group, converted for one
        /// view type.
        /// </summary>
        private ILayoutInfo GetLayoutInfo(string userName, ViewType viewType)
        {
            try
            {
                // A null name becomes the empty string, which matches the first entry whose User
                // attribute is empty. That entry is then also found as its own group, so it is
                // merged with itself.
                userName = userName ?? string.Empty;
                // Find returns the first exact match, so of duplicate user entries only the first
                // is used.
                var viewSettingOfTargetUser = layoutDB?.ViewSettings.Find(x => x.User == userName);
                if (viewSettingOfTargetUser == null)
                {
                    throw new InvalidDataException("User was Not Found.");
                }

                // A group entry has an empty User and the same Group; for example, a user entry
                // User=op1 Group=G1 needs an entry User="" Group=G1.
                var viewSettingOfTargetGroup = layoutDB?.ViewSettings.Find(x => x.User == string.Empty && x.Group == viewSettingOfTargetUser.Group);
                if (viewSettingOfTargetGroup == null)
                {
                    throw new InvalidDataException(string.Format("User Group for '{0}' was Not Found.", userName));
                }

                viewSettingOfTargetUser = OverwriteByIndividualViewSettings(viewSettingOfTargetUser, viewSettingOfTargetGroup);
                return ConvertViewSettingToLayoutInfo(viewSettingOfTargetUser, viewType);
            }
            catch (InvalidDataException e)
            {
                // Passed on unchanged so the public method can report ERROR_UserInfoNotFound.
                throw e;
            }
            catch (System.Exception e)
            {
                // Anything else, such as a NullReferenceException from a missing element, becomes
                // InvalidOperationException and so ERROR_BadFormat.
                throw new System.InvalidOperationException(e.Message);
            }
        }

        /// <summary>
        /// Overlays the user's settings onto the group's: each user value that is null, or an empty
        /// list, falls back to the group value. The group entry object itself is changed and
        /// returned, so the group entry inside layoutDB now holds the merged settings until the
        /// next public call reloads the file.
        /// </summary>
        private ViewSetting OverwriteByIndividualViewSettings(ViewSetting individualUserDef, ViewSetting baseUserDef)
        {
            var resultDef = baseUserDef;
            resultDef.User = individualUserDef.User;
            resultDef.Group = individualUserDef.Group;
            // Both entries need ViewCommon. For example, a user with no Print element and a group
            // with Enable=Allow ends with the group's Print.
            resultDef.ViewCommon.ExportToCSV = (individualUserDef.ViewCommon.ExportToCSV == null) ? baseUserDef.ViewCommon.ExportToCSV : individualUserDef.ViewCommon.ExportToCSV;
            resultDef.ViewCommon.Print = (individualUserDef.ViewCommon.Print == null) ? baseUserDef.ViewCommon.Print : individualUserDef.ViewCommon.Print;
            resultDef.ViewCommon.TimestampUnit = (individualUserDef.ViewCommon.TimestampUnit == null) ? baseUserDef.ViewCommon.TimestampUnit : individualUserDef.ViewCommon.TimestampUnit;
            // An empty user list also falls back, so an empty list cannot clear the group's detail
            // attributes.
            resultDef.ViewCommon.AttributesInDetailPane =
               (individualUserDef.ViewCommon.AttributesInDetailPane == null || individualUserDef.ViewCommon.AttributesInDetailPane.Count == 0) ?
               baseUserDef.ViewCommon.AttributesInDetailPane : individualUserDef.ViewCommon.AttributesInDetailPane;
            // Both entries need a Views list, and each user view needs a ColumnAttributes list for
            // the Count check.
            foreach (var individualUserView in individualUserDef.Views)
            {
                // A view type that the group lacks is taken from the user as it stands.
                var resultView = resultDef.Views.Find(x => x.Type == individualUserView.Type);
                if (resultView == null)
                {
                    resultDef.Views.Add(individualUserView);
                    continue;
                }
                // Columns are replaced as a whole, never merged: a user view with two columns
                // discards all group columns of that type.
                resultView.ColumnAttributes = (individualUserView.ColumnAttributes.Count == 0) ? resultView.ColumnAttributes : individualUserView.ColumnAttributes;
            }

            return resultDef;
        }

        /// <summary>
        /// Builds a filled LayoutInfo for one view type. For example, ShelvedMessageView looks for
        /// a View with type "Shelving View". A missing View, Print, ExportToCSV,
        /// TimestampDescription or detail list raises NullReferenceException, which the caller
        /// turns into ERROR_BadFormat.
        /// </summary>
        private ILayoutInfo ConvertViewSettingToLayoutInfo(ViewSetting convertingSource, ViewType viewType)
        {
            var info = new LayoutInfo();
            var viewCommon = convertingSource.ViewCommon;
            var view = convertingSource.Views.Find(x => x.Type == ViewTypeMap[viewType]);

            info.IsPrintAllowed = viewCommon.Print.Enable == PermissiveValue_Allow;
            info.IsExportAllowed = viewCommon.ExportToCSV.Enable == PermissiveValue_Allow;
            // Millisecond precision only when MinimumUnit is exactly Millisecond.
            info.IsMSTimeEnabled = viewCommon.TimestampUnit.MinimumUnit == TimeStampUnit_Millisecond;
            // Removes (NONE) entries from the list in place, before both the detail list and the
            // display name map are built from it, so neither contains them.
            viewCommon.AttributesInDetailPane.RemoveAll((x) => x.Name == Text_None);
            info.AlarmAttribiutesInDetail = viewCommon.AttributesInDetailPane.ConvertAll<string>(x => x.Name);
            info.AlarmAttribiutes = view.ColumnAttributes.ConvertAll<string>(x => x.Name);
            info.DisplayNameMap = CreateDisplayMapFromAssignedAttributes(viewCommon, view);

            return info;
        }

        /// <summary>
        /// Detail pane entries are taken first, then the view's columns, and the first entry seen
        /// for a name wins. Example: a detail entry Message with description_en "Msg" and a column
        /// Message with "Message text" map Message to "Msg" in an English culture.
        /// </summary>
        private IDictionary<string, string> CreateDisplayMapFromAssignedAttributes(ViewCommon vcom, View view)
        {
            var newMap = new Dictionary<string, string>();
            // Only the exact culture name ja-JP selects description_ja; a missing description
            // falls back to the attribute name.
            var isJapaneseEnvironment = CultureInfo.CurrentCulture.Name == Language_Japanese;

            foreach (var item in vcom.AttributesInDetailPane)
            {
                if (!newMap.ContainsKey(item.Name))
                {
                    var display = isJapaneseEnvironment ? item.DescriptionJA : item.DescriptionEN;
                    newMap.Add(item.Name, display ?? item.Name);
                }
            }

            foreach (var item in view.ColumnAttributes)
            {
                if (!newMap.ContainsKey(item.Name))
                {
                    var display = isJapaneseEnvironment ? item.DescriptionJA : item.DescriptionEN;
                    newMap.Add(item.Name, display ?? item.Name);
                }
            }

            return newMap;
        }
    }
}
