namespace BrimeVo.Models
{
    /// <summary>
    /// Die Typo3-Tabellen, aus denen die App ihre Daten bezieht.
    /// </summary>
    public enum Typo3Table
    {
        /// <summary>
        /// Both GetTypo3Url and GetTableName switch over every member. A new member needs a case in
        /// each of them, or they throw NotImplementedException.
        /// </summary>
        ZonenmeldungFinal,
        ZonenmeldungZeitlich,
        Zonenvorwarnung,
        Zone,
        Land,
        Plakette,
        Shop,
        Fahrzeugart,
        Zonenstatus,
        Fahrzeugkategorie,
        Zonenvorwarnwart,
        Kraftstoff,
        Plakettengruppe,
        Euronorm,
        Sondereigenschaft,
        SondereigenschaftAusprägung
    }
}
