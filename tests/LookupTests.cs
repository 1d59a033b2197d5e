/*
 * Exercises the lookups built on the definition files: which UACS station serves a HIS and which
 * clients it lists, and which view layout a user gets. GetLayoutInfo returns a code and a filled
 * ILayoutInfo even when the file, the user or the view cannot be found or read, so callers can
 * show defaults. Attribute display names come from the Description whose lang matches the current
 * culture.
 */
using System.Globalization;
using System.IO;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Assignment;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout;
using Xunit;
using static Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.UACSBuilderRtnCode;

namespace EngDataProvider.Tests
{
    public class LookupTests
    {
        [Fact]
        public void StationServingAHisAndItsClients()
        {
            // The sample file has UACS01 serving HIS0164 (alias Console1) and HIS0165, and UACS02
            // serving HIS0166.
            var accessor = new AssignmentInfoAccessor(TestFiles.Write(TestFiles.NewFolder(), "UAAsgn.xml", TestFiles.Assignment));

            // Looking up HIS0165 finds UACS01; its client list shows the aliased client as
            // Console1(HIS0164) and the other by name.
            Assert.Equal(Success, accessor.GetConnectionTargetUACSServer("HIS0165", out UACSStation serving));
            Assert.Equal("UACS01", serving.Name);
            Assert.Equal("Console1(HIS0164) HIS0165", serving.ConnectingClientsString());
            Assert.Equal(Success, accessor.GetUACSStationAssignmentInfo("UACS02", out UACSStation station));
            Assert.Equal("HIS0166", station.ConnectingClients[0].GetStationName());
        }

        [Fact]
        public void StationLookupMissesAndFailures()
        {
            var accessor = new AssignmentInfoAccessor(TestFiles.Write(TestFiles.NewFolder(), "UAAsgn.xml", TestFiles.Assignment));
            // An unknown HIS gives Success with a null station, not an error code.
            Assert.Equal(Success, accessor.GetConnectionTargetUACSServer("HIS9999", out UACSStation none));
            Assert.Null(none);
            // This lookup matches station names only, so a client alias finds nothing.
            Assert.Equal(Success, accessor.GetUACSStationAssignmentInfo("Console1", out none));
            Assert.Null(none);

            var missing = new AssignmentInfoAccessor(Path.Combine(TestFiles.NewFolder(), "UAAsgn.xml"));
            // A missing file gives an error, but the out station is not null: it is empty, and
            // renders an empty client list.
            Assert.Equal(ERROR_CannotFindFile, missing.GetConnectionTargetUACSServer("HIS0164", out UACSStation empty));
            Assert.Equal(string.Empty, empty.ConnectingClientsString());
        }

        [Fact]
        public void UserLayoutOverridesItsGroup()
        {
            var reader = new LayoutInfoReader(TestFiles.Write(TestFiles.NewFolder(), "UAViewLyt.xml", TestFiles.Layout));

            // alice's own entry is used: print off, export on, milliseconds on, where the group
            // entry has milliseconds off.
            Assert.Equal(Success, reader.GetLayoutInfo("alice", ViewType.AlarmMessageView, out ILayoutInfo info));

            Assert.False(info.IsPrintAllowed);
            Assert.True(info.IsExportAllowed);
            Assert.True(info.IsMSTimeEnabled);
            Assert.Equal(new[] { "Tag" }, info.AlarmAttribiutes);
            Assert.Equal(new[] { "Station" }, info.AlarmAttribiutesInDetail);
            // Display names come from the descriptions in the layout file.
            Assert.Equal("Tag Name", info.DisplayNameMap["Tag"]);
            Assert.Equal("Station Name", info.DisplayNameMap["Station"]);

            Assert.Equal(Success, reader.GetLayoutInfo("alice", ViewType.ShelvedMessageView, out info));
            // Each view has its own column list within the same user entry.
            Assert.Equal(new[] { "ShelfName" }, info.AlarmAttribiutes);
        }

        [Fact]
        public void LayoutFallsBackToDefaults()
        {
            string folder = TestFiles.NewFolder();
            var reader = new LayoutInfoReader(TestFiles.Write(folder, "UAViewLyt.xml", TestFiles.Layout));
            ILayoutInfo info;

            // The group entry itself: its (NONE) detail slot is dropped, a column without a
            // description shows its name.
            Assert.Equal(Success, reader.GetLayoutInfo(null, ViewType.AlarmMessageView, out info));
            Assert.Equal(new[] { "Station" }, info.AlarmAttribiutesInDetail);
            Assert.Equal(new[] { "Timestamp", "Message" }, info.AlarmAttribiutes);
            Assert.Equal("Time", info.DisplayNameMap["Timestamp"]);
            Assert.Equal("Message", info.DisplayNameMap["Message"]);
            Assert.False(info.IsMSTimeEnabled);

            // The code reports the missing user, yet the columns, display names and print setting
            // are still filled in.
            Assert.Equal(ERROR_UserInfoNotFound, reader.GetLayoutInfo("nobody", ViewType.SuppressedMessageView, out info));
            Assert.Equal(new[] { "Timestamp", "Message", "GroupUnderSuppressing" }, info.AlarmAttribiutes);
            Assert.Equal("Group under Suppression", info.DisplayNameMap["GroupUnderSuppressing"]);
            Assert.True(info.IsPrintAllowed);

            // bob has an entry in the file, yet this view gives ERROR_UserInfoNotFound.
            Assert.Equal(ERROR_UserInfoNotFound, reader.GetLayoutInfo("bob", ViewType.AlarmMessageView, out info));

            var empty = new LayoutInfoReader(TestFiles.Write(folder, "empty.xml", "<ViewSettings />"));
            // A file without entries gives Success for any user, with six shelved-view columns,
            // but no generation time because it has no FileDescription.
            Assert.Equal(Success, empty.GetLayoutInfo("alice", ViewType.ShelvedMessageView, out info));
            Assert.Equal(6, info.AlarmAttribiutes.Count);
            Assert.Equal(ERROR_BadFormat, empty.GetGenerationTime(out uint time));

            // A malformed file, and a view that neither the user nor the group defines.
            var malformed = new LayoutInfoReader(TestFiles.Write(folder, "malformed.xml", "<ViewSettings><ViewSetting"));
            Assert.Equal(ERROR_BadFormat, malformed.GetLayoutInfo("alice", ViewType.AlarmMessageView, out info));
            // A view that neither alice nor the group defines gives ERROR_BadFormat rather than
            // ERROR_UserInfoNotFound, and the same two default columns.
            Assert.Equal(ERROR_BadFormat, reader.GetLayoutInfo("alice", ViewType.HistoricalMessageWindow, out info));
            Assert.Equal(new[] { "Timestamp", "Message" }, info.AlarmAttribiutes);

            var missing = new LayoutInfoReader(Path.Combine(folder, "missing.xml"));
            // A missing file also leaves the two default columns in the result.
            Assert.Equal(ERROR_CannotFindFile, missing.GetLayoutInfo("alice", ViewType.AlarmMessageView, out info));
            Assert.Equal(new[] { "Timestamp", "Message" }, info.AlarmAttribiutes);
        }

        [Fact]
        public void AttributeNamesFollowTheUiLanguage()
        {
            string path = TestFiles.Write(TestFiles.NewFolder(), "names.xml",
                "<AlarmAttributes><AlarmAttribute id=\"Tag\" AlarmMessageView=\"2\" ShelvedMessageView=\"0\">" +
                "<Description lang=\"en\">Tag Name</Description><Description lang=\"ja\">タグ名</Description></AlarmAttribute>" +
                "<AlarmAttribute id=\"Message\" /></AlarmAttributes>");
            // The culture is restored in finally so that later tests are not affected by the
            // cultures set here.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                var english = EngDefinitionXMLFileAccessor.GetAttributeNameDisplayNameMap(path);
                Assert.Equal("Tag Name", english["Tag"]);
                // An attribute with no description maps to an empty string, not to its id as the
                // layout's DisplayNameMap does.
                Assert.Equal(string.Empty, english["Message"]);
                CultureInfo.CurrentCulture = new CultureInfo("ja-JP");
                Assert.Equal("タグ名", EngDefinitionXMLFileAccessor.GetAttributeNameDisplayNameMap(path)["Tag"]);
                CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
                // No fr description exists and the map does not fall back to English, so the name
                // is empty.
                Assert.Equal(string.Empty, EngDefinitionXMLFileAccessor.GetAttributeNameDisplayNameMap(path)["Tag"]);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            AlarmAttrDispInfo tag = EngDefinitionXMLFileAccessor.LoadViewLayoutColumnAttrNameList(path).AlarmAttrDispInfo[0];
            // Alarm_Column reads the AlarmMessageView value 2, Shelved_Column reads the
            // ShelvedMessageView value 0, and a name that matches neither gives Visible.
            Assert.Equal(AlarmAttrDispInfo.DisplayType.AlwaysVisible, tag.GetDispType("Alarm_Column"));
            Assert.Equal(AlarmAttrDispInfo.DisplayType.Invisible, tag.GetDispType("Shelved_Column"));
            Assert.Equal(AlarmAttrDispInfo.DisplayType.Visible, tag.GetDispType("Other_Column"));
        }
    }
}
