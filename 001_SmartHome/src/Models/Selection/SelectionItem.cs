namespace SmartHome.Models.Selection
{
    /// <summary>
    /// One choice in a selection list: the value it stands for (usually an enum value) and the
    /// text shown for it.
    /// </summary>
    public class SelectionItem
    {
        public SelectionItem(object value, string caption)
        {
            Value = value;
            Caption = caption;
        }

        /// <summary>
        /// The selected value; callers cast it back to its enum type.
        /// </summary>
        public object Value { get; }

        public string Caption { get; }

        /// <summary>
        /// Lists that show items without a template display the caption.
        /// </summary>
        public override string ToString()
        {
            return Caption ?? Value?.ToString() ?? string.Empty;
        }
    }
}
