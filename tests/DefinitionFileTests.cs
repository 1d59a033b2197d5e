/*
 * Exercises the definition-file layer: each definition type saved through
 * EngDefinitionXMLFileAccessor or XMLEngDataSerializer and loaded back, the default paths taken
 * when a path is null or empty, the version and time that FileDescription stamps, and the result
 * codes of GetGenerationTime. Files go into folders from TestFiles.NewFolder, and the default-path
 * and version tests write machine registry values through TestFiles.SetMachineValue before
 * creating the objects that read them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Assignment;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Data;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SupGrp;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SuppressionGroup.Data;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout;
using Welbetor.IA.iPCS.CENTUMVP.UACS.Common;
using Xunit;
using static Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.UACSBuilderRtnCode;

namespace EngDataProvider.Tests
{
    public class DefinitionFileTests
    {
        /// <summary>
        /// One Tag attribute with AlarmMessageView 2, ShelvedMessageView 0 and an English and a
        /// Japanese description; 2 reads back as AlwaysVisible, 0 as Invisible, and Description[1]
        /// is the ja entry because entries keep document order.
        /// </summary>
        private const string AttributeNames =
            "<AlarmAttributes><AlarmAttribute id=\"Tag\" AlarmMessageView=\"2\" ShelvedMessageView=\"0\">" +
            "<Description lang=\"en\">Tag Name</Description><Description lang=\"ja\">タグ名</Description>" +
            "</AlarmAttribute></AlarmAttributes>";

        [Fact]
        public void DefinitionFilesSaveAndLoadBack()
        {
            string folder = TestFiles.NewFolder();
            // One explicit stamp is shared by every saved file, so a loaded ModifyTimeToInt can be
            // compared with TestFiles.StampTime; the save has to keep this value rather than write
            // the current time.
            var stamp = new FileDescription { ModifyTime = "0x5f5e100" };

            string assignmentPath = Path.Combine(folder, "UAAsgn.xml");
            var client = new ConnectingClient { Name = "HIS0164", AliasName = "Console1" };
            var station = new UACSStation { Name = "UACS01", ConnectingClients = new List<ConnectingClient> { client } };
            EngDefinitionXMLFileAccessor.SaveAssignmentInfo(assignmentPath, new AssignmentInfo { FileDescription = stamp, UACSStations = new List<UACSStation> { station } });
            AssignmentInfo assignment = EngDefinitionXMLFileAccessor.LoadAssignmentInfo(assignmentPath);
            // A client with an alias renders as Alias(Name); the lookup tests show several clients
            // joined by a space and a client without alias as its bare name.
            Assert.Equal("Console1(HIS0164)", assignment.UACSStations.Single().ConnectingClientsString());
            Assert.Equal(TestFiles.StampTime, assignment.FileDescription.ModifyTimeToInt());

            // The terms are built from values, not parsed text, so they carry no source tokens.
            var noTokens = new List<FilterToken>();
            // Each term kind appears once, joined by And and Or operators, so every term type
            // passes through the serializer.
            var filter = new FilterInfo
            {
                FilterName = new FilterName { Name = "High", ReadOnly = true },
                Description = "Only high",
                Terms = new List<FilterTerm>
                {
                    new StringTerm("Tag", "FIC*", noTokens), new OperatorTerm(OperatorTermType.And),
                    new NumericTerm("Priority", NumericOperatorType.GreaterOrEqual, 3, noTokens), new OperatorTerm(OperatorTermType.Or),
                    new TimeTerm("Time", 22, 0, 6, 30, noTokens), new OperatorTerm(OperatorTermType.Or),
                    new ConstTerm(new List<FilterToken> { new FilterToken(FilterTokenKind.Others, "True", 0, 4) })
                },
                SecuritySetting = new SecuritySetting { AllowedUsers = new List<User> { new User { UserName = "alice" } }, AllowedGroups = new List<Group>() }
            };
            string filterPath = Path.Combine(folder, "UAFilter.xml");
            EngDefinitionXMLFileAccessor.SaveFilterInfo(filterPath, new FilterDefinitions { FileDescription = stamp, FilterInfo = new List<FilterInfo> { filter } });
            FilterInfo loadedFilter = EngDefinitionXMLFileAccessor.LoadFilterInfo(filterPath).FilterInfo.Single();
            Assert.Equal("High", loadedFilter.FilterName.Name);
            Assert.True(loadedFilter.FilterName.ReadOnly);
            Assert.Equal("Only high", loadedFilter.Description);
            Assert.Equal("alice", loadedFilter.SecuritySetting.AllowedUsers.Single().UserName);
            // The rendered text is compared first; IsSame then needs both its return value and its
            // out flag, since the filter tests show it returning true even for differing terms,
            // with the answer in the flag.
            Assert.Equal(string.Join(" ", filter.Terms), string.Join(" ", loadedFilter.Terms));
            for (int i = 0; i < filter.Terms.Count; i++)
            {
                Assert.True(filter.Terms[i].IsSame(filter.Terms[i], loadedFilter.Terms[i], out bool same) && same);
            }

            // A group without counts writes empty elements, which read back as no value.
            var group = new SuppressionGroup { Name = "G1", Type = "Basic", Comment = "night" };
            // After this call TriggerCount and AlarmOnCheckTimer are still unset, which is what
            // the null checks below rely on.
            group.ResetValueForTypeChange("Basic");
            group.PermissiveCondition.Add(new Condition { Formula = "FIC100.PV > 50", Comment = "high" });
            string groupPath = Path.Combine(folder, "UASupGr.xml");
            EngDefinitionXMLFileAccessor.SaveSuppressionGroupInfo(groupPath, new SuppressionGroupDefinitions { FileDescription = stamp, SuppressionGroup = new List<SuppressionGroup> { group } });
            SuppressionGroup loadedGroup = EngDefinitionXMLFileAccessor.LoadSuppressionGroupInfo(groupPath).SuppressionGroup.Single();
            Assert.Equal("night", loadedGroup.Comment);
            Assert.Null(loadedGroup.TriggerCount);
            Assert.Null(loadedGroup.AlarmOnCheckTimer);
            Assert.Equal("FIC100.PV > 50", loadedGroup.PermissiveCondition.Single().Formula);

            var serializer = new XMLEngDataSerializer();
            string layoutPath = Path.Combine(folder, "UAViewLyt.xml");
            // The layout file is produced by reading TestFiles.Layout and writing it again, so the
            // load below checks that a write keeps the entries and their order.
            serializer.WriteXMLEngData(layoutPath, serializer.ReadXMLEngData<ViewLayoutDB>(TestFiles.Write(folder, "source.xml", TestFiles.Layout)));
            ViewLayoutDB layout = EngDefinitionXMLFileAccessor.LoadViewLayoutDB(layoutPath);
            // The entry with an empty user is the group entry that a null user gets; index 1 is
            // alice, whose millisecond unit is what IsMSTimeEnabled reports for her.
            Assert.Equal(new[] { "", "alice", "bob" }, layout.ViewSettings.Select(x => x.User));
            Assert.Equal("Millisecond", layout.ViewSettings[1].ViewCommon.TimestampUnit.MinimumUnit);

            string namesPath = Path.Combine(folder, "names.xml");
            serializer.WriteXMLEngData(namesPath, serializer.ReadXMLEngData<AlarmAttrDispInfos>(TestFiles.Write(folder, "names-source.xml", AttributeNames)));
            // Both loaders read the same file here; they differ in their default files,
            // ViewLayoutColumnAttrNameList.xml and ViewLayoutDetailAreaAttrNameList.xml, as the
            // next test shows.
            foreach (AlarmAttrDispInfos names in new[] { EngDefinitionXMLFileAccessor.LoadViewLayoutColumnAttrNameList(namesPath), EngDefinitionXMLFileAccessor.LoadViewLayoutDetailAreaAttrNameList(namesPath) })
            {
                Assert.Equal(AlarmAttrDispInfo.DisplayType.AlwaysVisible, names.AlarmAttrDispInfo.Single().AlarmMessageView);
                Assert.Equal("タグ名", names.AlarmAttrDispInfo.Single().Description[1].DisplayText);
            }
        }

        [Fact]
        public void NullPathsUseTheDeployedDatabaseFolder()
        {
            string top = TestFiles.NewFolder();
            // Only the Top value is set; the deployment folder follows from it with a fixed
            // relative path.
            TestFiles.SetMachineValue(@"SOFTWARE\WOW6432Node\WELBETOR\CS3K\Common", "Top", top);
            string folder = new ProductInformationProviderForCENTUM().DownloadedFileDeploymentFolderForUACS;
            Assert.Equal(Path.Combine(top, @"HIS\database\UACS\database"), folder);

            Directory.CreateDirectory(folder);
            TestFiles.Write(folder, "UAAsgn.xml", TestFiles.Assignment);
            TestFiles.Write(folder, "UAViewLyt.xml", TestFiles.Layout);
            TestFiles.Write(folder, "ViewLayoutColumnAttrNameList.xml", AttributeNames);
            TestFiles.Write(folder, "ViewLayoutDetailAreaAttrNameList.xml", AttributeNames);
            var stamp = new FileDescription { ModifyTime = "0x5f5e100" };
            // A null and an empty path both pick the default file in the deployed folder, which is
            // where the parameterless accessors below find them.
            EngDefinitionXMLFileAccessor.SaveFilterInfo(null, new FilterDefinitions { FileDescription = stamp });
            EngDefinitionXMLFileAccessor.SaveSuppressionGroupInfo(string.Empty, new SuppressionGroupDefinitions { FileDescription = stamp });

            var accessors = new IEngCommonInfoAccessor[] { new AssignmentInfoAccessor(), new FilterInfoAccessor(), new SuppressionGroupInfoAccessor(), new LayoutInfoReader() };
            // Each of the four default-path accessors must find its file and read the shared
            // stamp.
            foreach (IEngCommonInfoAccessor accessor in accessors)
            {
                Assert.Equal(Success, accessor.GetGenerationTime(out uint time));
                Assert.Equal(TestFiles.StampTime, time);
            }
            Assert.Equal("UACS01", EngDefinitionXMLFileAccessor.LoadAssignmentInfo(null).UACSStations[0].Name);
            Assert.Single(EngDefinitionXMLFileAccessor.LoadViewLayoutColumnAttrNameList().AlarmAttrDispInfo);
            Assert.Single(EngDefinitionXMLFileAccessor.LoadViewLayoutDetailAreaAttrNameList().AlarmAttrDispInfo);
            Assert.True(EngDefinitionXMLFileAccessor.GetAttributeNameDisplayNameMap(null).ContainsKey("Tag"));
        }

        [Fact]
        public void FileDescriptionStampsTimeAndProductVersion()
        {
            TestFiles.SetMachineValue(@"SOFTWARE\WELBETOR\CS3K\COMMON", "Version", 6);
            TestFiles.SetMachineValue(@"SOFTWARE\WELBETOR\CS3K\COMMON", "Revision", 10);
            TestFiles.SetMachineValue(@"SOFTWARE\WELBETOR\CS3K\COMMON", "SubRevision", 2);
            // ModifyTime is set when the description is constructed, so it must lie between this
            // moment and the check; it is Unix seconds in lowercase hex with a 0x prefix.
            long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

            var description = new FileDescription();

            // SubRevision 2 appears as 02.
            Assert.Equal("6.10.02", description.Version);
            Assert.Matches("^0x[0-9a-f]+$", description.ModifyTime);
            Assert.InRange(description.ModifyTimeToInt(), before, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            description.ModifyTime = "0xff";
            // The stored text is read back as hex: 0xff gives 255.
            Assert.Equal(255u, description.ModifyTimeToInt());
        }

        [Theory]
        [InlineData("Stations", "UACSStation")]
        [InlineData("FilterDefinitions", "FilterInfo")]
        [InlineData("SuppressionGroupDefinitions", "SuppressionGroup")]
        [InlineData("ViewSettings", "ViewSetting")]
        public void GenerationTimeAndItsResultCodes(string root, string child)
        {
            string folder = TestFiles.NewFolder();
            // Picks the accessor whose file has this root element; any root not listed falls to
            // the suppression-group accessor.
            Func<string, IEngCommonInfoAccessor> open = path =>
                root == "Stations" ? new AssignmentInfoAccessor(path)
                : root == "FilterDefinitions" ? new FilterInfoAccessor(path)
                : root == "ViewSettings" ? new LayoutInfoReader(path)
                : (IEngCommonInfoAccessor)new SuppressionGroupInfoAccessor(path);
            uint time;

            Assert.Equal(Success, open(TestFiles.Write(folder, "stamped.xml", $"<{root}>{TestFiles.Stamp}<{child} /></{root}>")).GetGenerationTime(out time));
            Assert.Equal(TestFiles.StampTime, time);

            // A missing file and a missing directory give different codes.
            Assert.Equal(ERROR_CannotFindFile, open(Path.Combine(folder, "missing.xml")).GetGenerationTime(out time));
            Assert.Equal(ERROR_DirectoryNotFound, open(Path.Combine(folder, "missing", "file.xml")).GetGenerationTime(out time));
            // Malformed XML and well-formed XML without a FileDescription both give
            // ERROR_BadFormat.
            Assert.Equal(ERROR_BadFormat, open(TestFiles.Write(folder, "malformed.xml", $"<{root}>{TestFiles.Stamp}<{child}>")).GetGenerationTime(out time));
            Assert.Equal(ERROR_BadFormat, open(TestFiles.Write(folder, "unstamped.xml", $"<{root}><{child} /></{root}>")).GetGenerationTime(out time));
            // The time is 0 after a failure, as checked here after the unstamped file.
            Assert.Equal(0u, time);
        }
    }
}
