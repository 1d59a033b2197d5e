/*
 * Tests the SuppressionGroup data model: the defaults a new group gets, deep cloning, the resets
 * done on a change of type, building conditions and alarm sources from grid rows, pulling
 * condition-check sources out of formulas, the XML save/load round trip, and sorting the
 * suppressed alarm list. Each test builds its own groups. Tests that need persistence go through
 * SaveAndLoad, which writes to a fresh folder, so no test reads another's file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SuppressionGroup.Data;
using Xunit;

namespace EngDataProvider.Tests
{
    public class SuppressionGroupTests
    {
        /// <summary>
        /// Wraps the single group in a definitions object, writes it to a new temp folder and reads
        /// it back. Single() fails the test if loading yields no group or more than one.
        /// </summary>
        private static SuppressionGroup SaveAndLoad(SuppressionGroup group)
        {
            string path = Path.Combine(TestFiles.NewFolder(), "UASupGr.xml");
            EngDefinitionXMLFileAccessor.SaveSuppressionGroupInfo(path, new SuppressionGroupDefinitions { SuppressionGroup = new List<SuppressionGroup> { group } });
            return EngDefinitionXMLFileAccessor.LoadSuppressionGroupInfo(path).SuppressionGroup.Single();
        }

        /// <summary>
        /// Projects alarm sources to their names so that order can be compared as a plain sequence.
        /// </summary>
        private static IEnumerable<string> Names(IEnumerable<SuppressionAlarmSource> alarms)
        {
            return alarms.Select(x => x.Name);
        }

        [Fact]
        public void NewGroupDefaultsTypeChangeAndClone()
        {
            var group = new SuppressionGroup { Name = "G1", Type = SuppressionGroup.SUPPRESSION_TYPE_ADVANCED };
            Assert.Equal(60, group.AlarmOnCheckTimer);
            Assert.Equal(0, group.TriggerCount);
            Assert.Equal("false", group.AutoRelease);

            group.PermissiveCondition.Add(new Condition { Formula = "FIC100.PV > 50" });
            group.SuppressedAlarms.Add(new SuppressionAlarmSource("TIC300"));
            group.SecuritySetting.SetAllowedUserString("alice bob");
            group.SecuritySetting.SetDeniedGroupString("GUEST");
            Assert.Equal("alice bob", group.SecuritySetting.GetAllowedUserString);
            Assert.Equal("GUEST", group.SecuritySetting.GetDeniedGroupString);
            Assert.Equal(string.Empty, group.SecuritySetting.GetDeniedUserString);

            // The clone must be deep. Editing the copy's condition formula and allowed users must
            // leave the original unchanged, while the name still carries over.
            SuppressionGroup copy = group.Clone();
            copy.PermissiveCondition[0].Formula = "FIC100.PV > 60";
            copy.SecuritySetting.SetAllowedUserString("carol");
            Assert.Equal("FIC100.PV > 50", group.PermissiveCondition[0].Formula);
            Assert.Equal("alice bob", group.SecuritySetting.GetAllowedUserString);
            Assert.Equal("G1", copy.Name);

            // Switching to Basic clears the advanced-only data: both counters become null and the
            // condition and alarm lists are emptied.
            group.ResetValueForTypeChange("Basic");
            Assert.Null(group.TriggerCount);
            Assert.Null(group.AlarmOnCheckTimer);
            Assert.Empty(group.PermissiveCondition);
            Assert.Empty(group.SuppressedAlarms);
            // AutoRelease is set to "true" first so the next step shows that switching back to
            // advanced restores the defaults (60 and "false") rather than keeping the earlier
            // value.
            group.AutoRelease = "true";
            group.ResetValueForTypeChange(SuppressionGroup.SUPPRESSION_TYPE_ADVANCED);
            Assert.Equal(60, group.AlarmOnCheckTimer);
            Assert.Equal("false", group.AutoRelease);
        }

        [Fact]
        public void GridRowsBecomeConditionsAndAlarms()
        {
            using (var conditions = new DataGridView())
            using (var alarms = new DataGridView())
            {
                conditions.Columns.Add("Formula", "Formula");
                conditions.Columns.Add("Comment", "Comment");
                conditions.Rows.Add("FIC100.PV > 50", null);
                // A row with no formula is expected to produce no condition. On the first row, the
                // null comment is expected to come back as an empty string.
                conditions.Rows.Add(null, "no formula");
                foreach (string column in new[] { "Source", "Trigger", "OnCheck", "Excluded" })
                {
                    alarms.Columns.Add(column, column);
                }
                // The grid holds booleans, but the group stores each flag as the string "true" or
                // "false".
                alarms.Rows.Add("TIC300", true, false, true);

                var advanced = new SuppressionGroup { Type = SuppressionGroup.SUPPRESSION_TYPE_ADVANCED };
                var basic = new SuppressionGroup { Type = "Basic" };
                foreach (DataGridViewRow row in conditions.Rows)
                {
                    advanced.SetPermissiveConditionsFromGridViewRow(row, "Formula", "Comment");
                }
                foreach (DataGridViewRow row in alarms.Rows)
                {
                    advanced.SetSuppressionGroupFromGridViewRow(row, "Source", "Trigger", "OnCheck", "Excluded");
                    // The same row is given to a Basic group, which the test expects to keep only
                    // the source name and to store every flag as "false".
                    basic.SetSuppressionGroupFromGridViewRow(row, "Source", "Trigger", "OnCheck", "Excluded");
                }

                Condition condition = advanced.PermissiveCondition.Single();
                Assert.Equal("FIC100.PV > 50", condition.Formula);
                Assert.Equal(string.Empty, condition.Comment);
                SuppressionAlarmSource source = advanced.SuppressedAlarms.Single();
                Assert.Equal(new[] { "TIC300", "true", "false", "true" }, new[] { source.Name, source.IsTrigger, source.IsAlarmOnCheck, source.Exclude });
                source = basic.SuppressedAlarms.Single();
                Assert.Equal(new[] { "false", "false", "false" }, new[] { source.IsTrigger, source.IsAlarmOnCheck, source.Exclude });
            }
        }

        [Fact]
        public void ConditionCheckSourcesComeFromTheConditions()
        {
            var group = new SuppressionGroup { Name = "G1", Type = SuppressionGroup.SUPPRESSION_TYPE_ADVANCED };
            // Covers a line break and tab inside the formula, a quoted value, and an item with two
            // array indexes.
            group.PermissiveCondition.Add(new Condition { Formula = "FIC100.PV > 50 and\r\n\t TIC200.ALRM[1,2] = \"HI\"" });
            // Covers parentheses, the not operator, a tag starting with % and a single index.
            // FIC100.PV appears again here.
            group.PermissiveCondition.Add(new Condition { Formula = "(FIC100.PV>60) or not %SW0001.PV[3] = 1" });

            group.UpdateConditionCheckSources("PJT");

            // Sources are listed in order of first appearance, with the repeated FIC100.PV given
            // once and a missing index left empty, e.g. "FIC100/PV//".
            var expected = new[] { "FIC100/PV//", "TIC200/ALRM/1/2", "%SW0001/PV/3/" };
            Assert.Equal(expected, group.ConditionCheckSources.Select(x => $"{x.tag}/{x.item}/{x.array1}/{x.array2}"));
            // The extracted sources must survive the XML round trip unchanged.
            Assert.Equal(expected, SaveAndLoad(group).ConditionCheckSources.Select(x => $"{x.tag}/{x.item}/{x.array1}/{x.array2}"));
        }

        [Fact]
        public void ValuesAndUnreadableConditionsGiveNoSources()
        {
            // The first formula holds only quoted strings (including doubled quotes and a dotted
            // string) and bare names without a dot. The rest have an unclosed quote, unbalanced
            // parentheses or an unclosed bracket. In every case the test expects no sources, even
            // where FIC100.PV appears.
            var formulas = new[]
            {
                "NAME = \"say \"\"X.Y\"\"\" and LEVEL >= 1.5 or \"A.B\" <> 2",
                "TIC200.ALRM = \"HI",
                "(FIC100.PV > 50",
                "FIC100.PV > 50) or (FIC100.PV < 10",
                "FIC100.PV[1 = 2",
            };
            foreach (string formula in formulas)
            {
                // A fresh group for each formula keeps one result from hiding another.
                var group = new SuppressionGroup();
                group.PermissiveCondition.Add(new Condition { Formula = formula });
                group.UpdateConditionCheckSources("PJT");
                Assert.Empty(group.ConditionCheckSources);
            }
        }

        [Fact]
        public void SuppressedAlarmsSaveCloneAndSort()
        {
            var group = new SuppressionGroup { Name = "G1", Type = "Basic" };
            group.SuppressedAlarms.Add(new SuppressionAlarmSource("TIC300"));
            group.SuppressedAlarms.Add(new SuppressionAlarmSource("AIC001"));

            // Loading keeps insertion order rather than sorting by name.
            SuppressionGroup loaded = SaveAndLoad(group);
            Assert.Equal(new[] { "TIC300", "AIC001" }, Names(loaded.SuppressedAlarms));
            // The clone's list is the one sorted below, so the loaded group's list stays
            // untouched.
            var alarms = loaded.Clone().SuppressedAlarms;
            Assert.Equal(new[] { "TIC300", "AIC001" }, Names(alarms));

            // The list is used through IBindingList to reach the sorting API.
            IBindingList list = alarms;
            PropertyDescriptor byName = TypeDescriptor.GetProperties(typeof(SuppressionAlarmSource))["Name"];
            int resets = 0;
            // Counts Reset notifications. The two ApplySort calls below are expected to raise
            // exactly two.
            list.ListChanged += (sender, e) => resets += (e.ListChangedType == ListChangedType.Reset) ? 1 : 0;
            Assert.True(list.SupportsSorting);
            list.ApplySort(byName, ListSortDirection.Ascending);
            Assert.Equal(new[] { "AIC001", "TIC300" }, Names(alarms));
            Assert.True(list.IsSorted);
            Assert.Same(byName, list.SortProperty);
            list.ApplySort(byName, ListSortDirection.Descending);
            Assert.Equal(new[] { "TIC300", "AIC001" }, Names(alarms));
            Assert.Equal(ListSortDirection.Descending, list.SortDirection);
            Assert.Equal(2, resets);
            // After RemoveSort, IsSorted must be false. The order left behind is not checked.
            list.RemoveSort();
            Assert.False(list.IsSorted);
        }
    }
}
