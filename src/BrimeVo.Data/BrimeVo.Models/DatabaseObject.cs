using SQLite;

namespace BrimeVo.Models
{
    /// <summary>
    /// Basis aller Tabellen: der Primärschlüssel (bei den Stammdaten die Typo3-uid).
    /// </summary>
    public abstract class DatabaseObject
    {
        /// <summary>
        /// Save in RepositoryBase treats Id 0 as a row that has not been stored yet.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
    }
}
