namespace BrimeVo.Droid.Shared.Helpers
{
    /// <summary>
    /// Eine Zeile einer Liste mit Abschnitten: entweder die Überschrift eines Abschnitts oder ein Wert.
    /// </summary>
    public class GroupedListViewElement<T>
    {
        public GroupedListViewElementType Type { get; }
        public string HeaderText { get; }
        public T Wert { get; }

        public bool IsHeader => Type == GroupedListViewElementType.Header;

        /// <summary>
        /// Header rows have no Wert; value rows have no HeaderText.
        /// </summary>
        public GroupedListViewElement(string headerText)
        {
            Type = GroupedListViewElementType.Header;
            HeaderText = headerText;
        }

        public GroupedListViewElement(T wert)
        {
            Type = GroupedListViewElementType.Wert1;
            Wert = wert;
        }
    }
}
