namespace System.Windows.Forms
{
    public class GroupView
    {
        public class Filter
        {
            /// <summary>
            /// The parts of a grid filter that can change.
            /// </summary>
            [Flags]
            public enum TypeFlag { None = 0, Text = 1, Column = 2 }
        }
    }
}
