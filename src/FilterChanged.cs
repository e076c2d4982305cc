/*
 * Event data carrying a GroupView filter type, readable and settable only within this assembly.
 */
using System;

namespace System.Windows.Forms
{
    public class FilterChanged : System.EventArgs
    {
        internal GroupView.Filter.TypeFlag FilterType { get; set; }
        internal FilterChanged(GroupView.Filter.TypeFlag filter_type)
        {
            FilterType = filter_type;
        }
    }
}
