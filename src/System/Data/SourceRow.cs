/*
 * Copies a table into a DataTable subclass whose rows are SourceRow objects, and inserts a heading
 * row before each run of consecutive rows that share a value in the group column. The constructor
 * merges the input and walks a snapshot of the data rows, adding headings through InsertGroupAt.
 * RefreshRowProperites then stamps every row's position and group name, and Groups is sorted by
 * that position. Heading rows are held both in Rows and in the Groups list, and
 * RefreshGroupDisplayState toggles a heading's state by its Index. Rows are not sorted first, so a
 * value that reappears after a different one gets a second heading.
 */
using System.Collections.Generic;
using System.Linq;

namespace System.Data
{
    /// <summary>
    /// 源数据表类
    /// </summary>
    public class SourceDataTable : DataTable
    {
        /// <summary>
        /// 分组列
        /// </summary>
        public string GroupColumn { get; set; } = "";
        /// <summary>
        /// 分组行
        /// </summary>
        public List<SourceRow> Groups { get; set; } = new List<SourceRow>();
        /// <summary>
        /// 构建源数据表
        /// </summary>
        /// <param name="datatable">合并的数据表</param>
        /// <param name="group_column">分组列</param>
        public SourceDataTable(DataTable datatable, string group_column)
        {
            this.GroupColumn = group_column;
            this.Groups.Clear();
            this.Merge(datatable);
            // The loop walks a copied list of the original rows while headings are inserted into
            // Rows, so each row's current position is looked up again with IndexOf. For group
            // values A, A, B: the first A at 0 gets a heading at 0. The second A now sits at 2
            // after an A, so it gets none. B sits at 3 after an A, so it gets a heading, giving
            // heading A, A, A, heading B, B.
            this.Rows.Cast<SourceRow>().ToList().ForEach(row =>
            {
                // Null or DBNull group values in a text column become a single space, so they
                // compare equal to each other and still give the heading a printable name. In
                // other columns they stay DBNull, which compares equal too.
                row[this.GroupColumn] = (row[this.GroupColumn] == DBNull.Value || row[this.GroupColumn] == null) && this.Columns[this.GroupColumn].DataType == typeof(string) ? " " : row[this.GroupColumn];
                int index = this.Rows.IndexOf(row);
                if (this.IsGroup(index))
                {
                    this.InsertGroupAt(index, row[this.GroupColumn]);
                }
            });
            // Data rows still hold Index -1 at this point; this pass gives every row its final
            // position.
            this.RefreshRowProperites();
            this.Groups.Sort(new GroupComparer());
        }
        /// <summary>
        /// 判断行索引是否是分组行索引
        /// </summary>
        /// <param name="_row_index">行索引</param>
        /// <returns>bool</returns>
        private bool IsGroup(int _row_index)
        {
            if (_row_index > this.Rows.Count)
                return false;
            else if (_row_index == 0)
                return true;
            else
                try
                {
                    // Equals compares the boxed values, so two DBNull values count as equal. Any
                    // exception while reading the values is treated as no new group.
                    if (!this.Rows[_row_index - 1][this.GroupColumn].Equals(this.Rows[_row_index][this.GroupColumn]))
                    {
                        return true;
                    }
                    else
                        return false;
                }
                catch
                {
                    return false;
                }
        }
        /// <summary>
        /// 构建源数据行
        /// </summary>
        /// <returns>SourceRow</returns>
        public SourceRow NewSourceRow()
        {
            // GetRowType and NewRowFromBuilder below make NewRow build a SourceRow, so this cast
            // holds.
            return (SourceRow)this.NewRow();
        }
        /// <summary>
        /// 添加源数据行
        /// </summary>
        /// <param name="row">源数据行</param>
        public void Add(SourceRow row)
        {
            // Adding a row directly creates no heading and leaves the new row's Index at -1 until
            // RefreshRowProperites runs.
            this.Rows.Add(row);
        }
        /// <summary>
        /// 添加源数据行
        /// </summary>
        /// <param name="ItemArray">行数据</param>
        public void Add(params object[] ItemArray)
        {
            SourceRow _row = this.NewSourceRow();
            _row.ItemArray = ItemArray;
            this.Rows.Add(_row);
        }
        /// <summary>
        /// 在指定行索引位置插入源数据行
        /// </summary>
        /// <param name="row">源数据行</param>
        /// <param name="index">行索引</param>
        public void InsertAt(SourceRow row, int index)
        {
            // Inserting neither adds a heading nor updates Index, so the stored Index of this row
            // and of every row after it is stale until RefreshRowProperites runs.
            this.Rows.InsertAt(row, index);
        }
        protected override Type GetRowType()
        {
            return typeof(SourceRow);
        }
        /// <summary>
        /// The table calls this whenever it builds a row, including during Merge, so every row in
        /// Rows is a SourceRow.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new SourceRow(builder);
        }
        /// <summary>
        /// 在指定数据行索引处的插入源分组行
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="group_value">分组值</param>
        public void InsertGroupAt(int index, object group_value)
        {
            // The heading copies only the group value; its other columns keep their defaults. Its
            // Index is the insertion position, which stays correct during construction because
            // later headings are inserted further down.
            SourceRow _group_row = this.NewSourceRow();
            _group_row.Index = index;
            _group_row.IsGroup = true;
            _group_row.DisplayState = SourceRow.DisplayStateEnum.Increased;
            _group_row.GroupName = group_value.ToString();
            _group_row[this.GroupColumn] = group_value;
            this.Groups.Add(_group_row);
            this.Rows.InsertAt(_group_row, index);
        }
        /// <summary>
        /// 刷新数据行索引属性
        /// </summary>
        public void RefreshRowProperites()
        {
            this.Rows.Cast<SourceRow>().ToList().ForEach(row =>
            {
                this.SetProperties(this.Rows.IndexOf(row));
            });
        }
        /// <summary>
        /// 刷新分组行索引属性
        /// </summary>
        /// <param name="index">索引</param>
        public void RefreshGroupDisplayState(int index)
        {
            // The index must be the Index of a heading in Groups, because List.Find returns null
            // when nothing matches.
            SourceRow result = this.Groups.Find(row =>
            {
                return row.Index == index;
            });
            if (result.DisplayState == SourceRow.DisplayStateEnum.Decreased)
            {
                result.DisplayState = SourceRow.DisplayStateEnum.Increased;
            }
            else
            {
                result.DisplayState = SourceRow.DisplayStateEnum.Decreased;
            }

        }
        /// <summary>
        /// 设置数据行属性值
        /// </summary>
        /// <param name="index">行索引</param>
        private void SetProperties(int index)
        {
            // Deleted rows are skipped because reading their values throws.
            if (index > -1 && index < this.Rows.Count && this.Rows[index].RowState != DataRowState.Deleted)
            {
                var row = this.Rows[index] as SourceRow;
                row.Index = index;
                row.GroupName = row[this.GroupColumn].ToString();
            }
        }
        /// <summary>
        /// Orders headings by their position in the table.
        /// </summary>
        private class GroupComparer : IComparer<SourceRow>
        {
            public int Compare(SourceRow x, SourceRow y)
            {
                return x.Index.CompareTo(y.Index);
            }
        }
    }
    /// <summary>
    /// 源数据行类
    /// </summary>
    public class SourceRow : DataRow
    {
        /// <summary>
        /// 行索引，根据滚动条状态实时刷新，默认值-1
        /// </summary>
        public int Index { get; set; } = -1;
        /// <summary>
        /// 该行是否是分组行
        /// </summary>
        public bool IsGroup { get; set; } = false;
        /// <summary>
        /// 分组名
        /// </summary>
        public string GroupName { get; set; } = "";
        /// <summary>
        /// 分组状态
        /// </summary>
        public enum DisplayStateEnum
        {
            /// <summary>
            /// 分组数据行未隐藏
            /// </summary>
            Increased,
            /// <summary>
            /// 分组数据行已隐藏
            /// </summary>
            Decreased,
            /// <summary>
            /// 非分组数据行
            /// </summary>
            NoGroup
        }
        /// <summary>
        /// Data rows keep NoGroup. Headings start at Increased and switch between Increased and
        /// Decreased on each refresh.
        /// </summary>
        public DisplayStateEnum DisplayState { get; set; } = DisplayStateEnum.NoGroup;
        public SourceRow(DataRowBuilder _builder) : base(_builder)
        {
        }
    }
}
