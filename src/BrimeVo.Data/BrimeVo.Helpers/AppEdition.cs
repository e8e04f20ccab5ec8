namespace BrimeVo.Helpers
{
    /// <summary>
    /// Die zwei Ausgaben der App: die Verbraucher-App (In-App-Käufe und Abos) und die Flotten-App (Login).
    /// Die übrigen Namen sind Aliase, unter denen der Code sie abfragt.
    /// </summary>
    public enum AppEdition
    {
        /// <summary>
        /// Aliases share the numeric value, so any alias compares equal to Basic or Fleet, and
        /// ToString may return any of the names.
        /// </summary>
        Basic = 0,
        Fleet = 1,

        Standard = Basic,
        Free = Basic,
        FreeWithSubscriptions = Basic,

        Fleetapp = Fleet,
        Flotte = Fleet,
        Feuerwehr = Fleet,
        LoginBased = Fleet,
        ContractsFree = Fleet,
        Flueli = Fleet
    }
}
