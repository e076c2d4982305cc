using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ControlsEx.Tests
{
    public class SourceDataTableTests
    {
        static DataTable Table(params object[] groups)
        {
            var table = new DataTable();
            table.Columns.Add("Gruppe", typeof(string));
            table.Columns.Add("Betrag", typeof(int));
            for (int i = 0; i < groups.Length; i++) table.Rows.Add(groups[i], i);
            return table;
        }

        [Fact]
        public void AHeadingRowStandsBeforeEachGroup()
        {
            var source = new SourceDataTable(Table("A", "A", "B"), "Gruppe");

            var rows = source.Rows.Cast<SourceRow>().ToList();
            Assert.Equal(new[] { true, false, false, true, false }, rows.Select(r => r.IsGroup));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, rows.Select(r => r.Index));
            Assert.Equal(new[] { "A", "A", "A", "B", "B" }, rows.Select(r => r.GroupName));
            Assert.Equal(DBNull.Value, rows[0]["Betrag"]);
            Assert.Equal(new[] { 0, 3 }, source.Groups.Select(g => g.Index));
            Assert.All(source.Groups, g => Assert.Equal(SourceRow.DisplayStateEnum.Increased, g.DisplayState));

            source.RefreshGroupDisplayState(3);
            Assert.Equal(SourceRow.DisplayStateEnum.Decreased, source.Groups[1].DisplayState);
            source.RefreshGroupDisplayState(3);
            Assert.Equal(SourceRow.DisplayStateEnum.Increased, source.Groups[1].DisplayState);

            source.Add("C", 7);
            var row = source.NewSourceRow();
            row.ItemArray = new object[] { "C", 8 };
            source.InsertAt(row, 0);
            Assert.Equal(7, source.Rows.Count);
            Assert.Equal(8, source.Rows[0]["Betrag"]);
        }

        [Fact]
        public void EmptyValuesGroupAsASpaceAndUnsortedRunsEachGetAHeading()
        {
            var source = new SourceDataTable(Table("A", null, DBNull.Value, "A"), "Gruppe");

            Assert.Equal(new[] { "A", " ", "A" }, source.Groups.Select(g => g.GroupName));
            Assert.Equal(new[] { 0, 2, 5 }, source.Groups.Select(g => g.Index));
            Assert.Equal(7, source.Rows.Count);
        }

        [Fact]
        public void EmptyNumbersGroupAsEmptyAndAMissingGroupColumnFails()
        {
            var table = new DataTable();
            table.Columns.Add("Jahr", typeof(int));
            table.Rows.Add(2023);
            table.Rows.Add(DBNull.Value);
            table.Rows.Add(DBNull.Value);
            var source = new SourceDataTable(table, "Jahr");

            Assert.Equal(new[] { "2023", "" }, source.Groups.Select(g => g.GroupName));
            Assert.Equal(new[] { 0, 2 }, source.Groups.Select(g => g.Index));
            Assert.ThrowsAny<ArgumentException>(() => new SourceDataTable(table, "Gruppe"));
        }
    }
}
