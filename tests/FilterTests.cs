/*
 * Checks the filter term classes without files: how each term renders as filter text, compares and
 * clones, how StringTerm matches wildcard patterns, how a TimeTerm finds its current window, and
 * how FilterInfo, FilterName and SecuritySetting treat placeholders and copies. The nested Window
 * subclass gives the tests a way to call GetStartEndTime on a TimeTerm.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Data;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc;
using Xunit;

namespace EngDataProvider.Tests
{
    public class FilterTests
    {
        private static readonly List<FilterToken> NoTokens = new List<FilterToken>();

        [Fact]
        public void TermsRenderCompareAndClone()
        {
            // The attribute name is quoted because it has a space, and a quote inside the value is
            // doubled: FIC"1* renders as "FIC""1*".
            var text = new StringTerm("Tag Name", "FIC\"1*", NoTokens);
            var range = new NumericTerm("Priority", NumericOperatorType.GreaterOrEqual, 10, NoTokens);
            // A second bound is joined with and inside parentheses; the byte bound here and the
            // int bound of Level check that cloning and comparing work for both value types.
            range.CompareInfoList.Add(new NumericTermCompareInfo(NumericOperatorType.LesserThan, (byte)20));
            var constant = new ConstTerm(new List<FilterToken> { new FilterToken(FilterTokenKind.Others, "true", 0, 4) });
            // As the serializer reads them back: an int bound, a constant without tokens.
            var level = new NumericTerm { AttrName = "Level", CompareInfoList = new List<NumericTermCompareInfo> { new NumericTermCompareInfo(NumericOperatorType.Equal, 300) } };

            Assert.Equal("\"Tag Name\" = \"FIC\"\"1*\"", text.ToString());
            Assert.Equal("( Priority >= 10 and Priority < 20 )", range.ToString());
            // The token text "true" renders as bool.TrueString, True.
            Assert.Equal(bool.TrueString, constant.ToString());
            Assert.Equal("not", new OperatorTerm(OperatorTermType.Not).ToString());
            // A NotEqual token makes a Not operator.
            Assert.Equal(OperatorTermType.Not, new OperatorTerm(FilterTokenKind.NotEqual).Type);

            var terms = new FilterTerm[]
            {
                text, constant, new OperatorTerm(OperatorTermType.LeftParenthesis), new TimeTerm("Time", 8, 0, 17, 30, NoTokens),
                new NumericTerm("Priority", NumericOperatorType.Equal, 3, NoTokens), range, level, new ConstTerm { Value = true }
            };
            foreach (FilterTerm term in terms)
            {
                var clone = (FilterTerm)term.Clone();
                Assert.NotSame(term, clone);
                // A clone must be a new object that IsSame accepts and that renders the same text.
                Assert.True(term.IsSame(term, clone, out bool same) && same);
                Assert.Equal(term.ToString(), clone.ToString());
            }
            // The out value is false both for a StringTerm with another value and for a term of
            // another kind, while the return value is true in both.
            Assert.True(text.IsSame(text, new StringTerm("Tag Name", "FIC*", NoTokens), out bool differs));
            Assert.False(differs);
            Assert.True(text.IsSame(text, constant, out differs));
            Assert.False(differs);
        }

        [Fact]
        public void WildcardPatterns()
        {
            // ? matches exactly one character, * matches zero or more, a backslash makes the next
            // character literal, a trailing lone backslash matches itself, and an empty pattern
            // matches only an empty value.
            var term = new StringTerm();
            Assert.True(term.CompareValuePattern("a?c", "abc"));
            Assert.False(term.CompareValuePattern("a?c", "ac"));
            Assert.True(term.CompareValuePattern("a*c", "ac"));
            Assert.True(term.CompareValuePattern("a**c", "abbc"));
            Assert.False(term.CompareValuePattern("a*c", "abd"));
            Assert.True(term.CompareValuePattern("FIC*", "FIC100"));
            Assert.True(term.CompareValuePattern(@"a\*", "a*"));
            Assert.False(term.CompareValuePattern(@"a\*", "ab"));
            Assert.True(term.CompareValuePattern(@"a\", @"a\"));
            Assert.True(term.CompareValuePattern("", ""));
            Assert.False(term.CompareValuePattern("", "a"));
        }

        private class Window : TimeTerm
        {
            public Window(int startHour, int startMin, int endHour, int endMin)
                : base("Time", startHour, startMin, endHour, endMin, NoTokens) { }

            /// <summary>
            /// Reports the length of the window the term computes and its start.
            /// </summary>
            public TimeSpan Length(out DateTime start)
            {
                GetStartEndTime(out start, out DateTime end);
                return end - start;
            }
        }

        [Fact]
        public void TimeWindowIsTheCurrentOrLastOne()
        {
            // The expected fields are taken from the UTC clock, so the term's start must agree
            // with UTC hours and minutes.
            DateTime now = DateTime.UtcNow;
            // Starts this minute and ends an hour before its start, past midnight.
            var crossing = new Window(now.Hour, now.Minute, (now.Hour + 23) % 24, now.Minute);
            Assert.Equal(TimeSpan.FromHours(23), crossing.Length(out DateTime start));
            Assert.Equal(new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0), start);
            Assert.Equal(start.AddDays(1), crossing.NextUpdateTime);

            // Starts in an hour, so the last window began yesterday.
            var later = new Window((now.Hour + 1) % 24, now.Minute, (now.Hour + 2) % 24, now.Minute);
            Assert.Equal(TimeSpan.FromHours(1), later.Length(out start));
            Assert.InRange(now - start, TimeSpan.Zero, TimeSpan.FromDays(1));
        }

        [Fact]
        public void FilterDefinitionPlaceholderAndClones()
        {
            // Both the NONEDATA placeholder and null read back as an empty description.
            var info = new FilterInfo { Description = CommonConst.NONEDATA };
            Assert.Equal(string.Empty, info.Description);
            info.Description = null;
            Assert.Equal(string.Empty, info.Description);

            FilterName name = new FilterName { Name = "High", ReadOnly = true }.Clone();
            Assert.Equal("High", name.Name);
            Assert.True(name.ReadOnly);

            var security = new SecuritySetting { AllowedUsers = new List<User> { new User { UserName = "alice" } }, AllowedGroups = new List<Group>(), ReadOnly = true };
            // The clone has its own user list but shares the User objects, and it keeps ReadOnly.
            SecuritySetting copy = security.Clone();
            copy.AllowedUsers.Add(new User { UserName = "bob" });
            Assert.Single(security.AllowedUsers);
            Assert.Same(security.AllowedUsers[0], copy.AllowedUsers[0]);
            Assert.True(copy.ReadOnly);
        }
    }
}
