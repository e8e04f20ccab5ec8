namespace BrimeVo.ViewModels
{
    /// <summary>
    /// Die Stelle eines Eintrags in einer Liste mit Abschnitten.
    /// </summary>
    public struct SectionRow
    {
        public int Section { get; }
        public int Row { get; }

        /// <summary>
        /// Both values are stored as given, without a range check.
        /// </summary>
        public SectionRow(int section, int row)
        {
            Section = section;
            Row = row;
        }
    }

    public enum ZoneListDisplayType
    {
        AlleZonen,
        Favoriten
    }
}
