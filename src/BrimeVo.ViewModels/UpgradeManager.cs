/*
 * Migrates local data once after an app update, by comparing the version stored at the last run
 * with the current app revision. Migration blocks follow in version order. Each one covers a range
 * from 2.0.0 up to its own bound, so an older start version runs every later block in turn. A
 * missing stored version counts as 0.8.0, which matches none of these ranges. PrüfeKonsistenz then
 * trims every vehicle to one badge per badge group. Any exception deletes both databases, and the
 * current version is stored in every case so the same migrations do not run again on the next
 * start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using BrimeVo.Data;
using BrimeVo.Helpers;
using BrimeVo.Models;
using BrimeVo.Services;
using ICrashLog = BrimeVo.Helpers.ICrashLog;

namespace BrimeVo.ViewModels
{
	public class UpgradeManager
	{
        /// <summary>
        /// Bei Bedarf führt ein App-Upgrade durch
        /// </summary>
        /// <returns>UpgradeResults, das Benutzer betreffende Änderungen im Upgradeablauf fordert</returns>
        public UpgradeResult HandleAppUpgrade()
	    {
            UpgradeResult result = UpgradeResult.Ok;

            // When parsing fails, TryParse sets the out value to null, so the fallback on the next
            // line applies to both a missing and an unreadable setting.
            Version.TryParse(SettingsManager.UpgradeFromVersion, out var vorherigeVersion);
            vorherigeVersion = vorherigeVersion ?? new Version(0, 8, 0);
            var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
            var aktuelleVersion = versionHelper.AppRevision;

            try
	        {
	            // Any move to a newer revision discards the system database. Equal versions and
	            // downgrades keep it.
	            if (vorherigeVersion < aktuelleVersion)
	            {
	                // hier werden die Datenbanken, die für die vorherige Version von StatusApp erstellt wurde, gelöscht.
	                SystemDatabase.DeleteDatabase();
	            }


	            // Applies to stored versions 2.0.0 to 2.0.1. For example, a stored 2.0.1 runs this
	            // block and then the 2.1.0, 2.2.2, 2.2.3 and 2.3.9 blocks. A stored 2.2.0 runs
	            // only the last three.
	            if (vorherigeVersion < new Version(2, 0, 2) && vorherigeVersion >= new Version(2, 0, 0))
	            {
	                // Umweltplaketten werden zusammengelegt.
	                UserDatabase.Instance.ExecuteQuery("UPDATE FahrzeugPlaketteMap SET PlaketteId = 113 WHERE PlaketteID IN (109, 110)");
	                // This remapping must come before the 2.1.0 block, which selects rows by ids
	                // 113 and 108.
	                UserDatabase.Instance.ExecuteQuery("UPDATE FahrzeugPlaketteMap SET PlaketteId = 108 WHERE PlaketteID = 118");
	            }


	            if (vorherigeVersion < new Version(2, 1, 0) && vorherigeVersion >= new Version(2, 0, 0))
	            {
                    // Registrierungen werden eingeführt.
	                var umweltplakettenFahrzeuge = UserDatabase.Instance.ExecuteQuery<FahrzeugPlaketteMap>("SELECT * FROM FahrzeugPlaketteMap WHERE PlaketteId = 113");
	                // Each vehicle holding badge 113 gets registration 1, and each holding 108
	                // gets registration 2. These inserts have to come before the DELETE below,
	                // which removes those badge rows.
	                foreach (var fahrzeugPlakettenMap in umweltplakettenFahrzeuge)
	                {
	                    UserDatabase.Instance.ExecuteQuery("INSERT INTO FahrzeugRegistrierungMap (FahrzeugId, RegistrierungId) VALUES (?, 1)", fahrzeugPlakettenMap.FahrzeugId);
	                }

	                var umweltplakettenMoldawienFahrzeuge = UserDatabase.Instance.ExecuteQuery<FahrzeugPlaketteMap>("SELECT * FROM FahrzeugPlaketteMap WHERE PlaketteId = 108");
	                foreach (var fahrzeugPlakettenMap in umweltplakettenMoldawienFahrzeuge)
	                {
	                    UserDatabase.Instance.ExecuteQuery("INSERT INTO FahrzeugRegistrierungMap (FahrzeugId, RegistrierungId) VALUES (?, 2)", fahrzeugPlakettenMap.FahrzeugId);
	                }

                    // alte Umweltplaketten löschen
                    UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugPlaketteMap WHERE PlaketteId IN (113, 111, 108, 114, 168, 169, 170)");
                    // Vehicles with fuel id 465 or 562 lose their fuel assignment.
                    UserDatabase.Instance.ExecuteQuery("UPDATE Fahrzeug SET KraftstoffId = NULL WHERE KraftstoffId IN (465, 562)");

                    // Flottenbasierte Funktionen dürfen nicht verwendet werden, wenn nur die basierte StatusApp-Version eingekauft ist.
	                // Beispielfahrzeuge löschen.
                    if (versionHelper.Edition == AppEdition.Basic)
	                {
                        // For every table, the mapping rows go before the vehicle rows, so no
                        // mapping is left pointing at a deleted vehicle id.
                        UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugPlaketteMap\t\t\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 1)");
                        UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugRegistrierungMap\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 1)");
                        UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugAusnahmeMap\t\t\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 1)");
                        UserDatabase.Instance.ExecuteQuery(@"DELETE FROM FahrzeugSondereigenschaftMap WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 1)");
                        UserDatabase.Instance.ExecuteQuery("DELETE FROM Fahrzeug\t\t\t\t\t WHERE IsExample = 1");

                        // Flottenbasierte Fahrzeugarten löschen
	                    var anzahlFahrzeugeBasierteApp = UserDatabase.Instance
	                        .ExecuteQuery<SqlCountResult>("SELECT COUNT(*) AS Count FROM Fahrzeug WHERE IsExample = 0 AND FahrzeugartId IN (11, 12, 13, 14, 15, 16)").Single();
                        // The deletions and the changed result apply only when the user owned
                        // vehicles of these types. The result then tells the caller that vehicles
                        // were removed.
                        if (anzahlFahrzeugeBasierteApp.Count > 0)
	                    {
                            UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugPlaketteMap\t\t\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 0 AND FahrzeugartId IN (11, 12, 13, 14, 15, 16))");
                            UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugRegistrierungMap\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 0 AND FahrzeugartId IN (11, 12, 13, 14, 15, 16))");
                            UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugAusnahmeMap\t\t\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 0 AND FahrzeugartId IN (11, 12, 13, 14, 15, 16))");
                            UserDatabase.Instance.ExecuteQuery(@"DELETE FROM FahrzeugSondereigenschaftMap WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 0 AND FahrzeugartId IN (11, 12, 13, 14, 15, 16))");
                            UserDatabase.Instance.ExecuteQuery("DELETE FROM Fahrzeug\t\t\t\t\t WHERE IsExample = 0 AND FahrzeugartId IN (11, 12, 13, 14, 15, 16)");
                            
                            // Einem Fahrzeug wird die Flagge "IsActive" gesetzt, wenn die Flagge von keinem Fahrzeug mehr gesetzt ist.
                            var anzahlAktiveFahrzeuge = UserDatabase.Instance.ExecuteQuery<SqlCountResult>("SELECT COUNT(*) AS Count FROM Fahrzeug WHERE IsActive = 1").Single();
	                        // If the deletions left no active vehicle, the first row returned is
	                        // marked active. If the table is empty, the subquery finds nothing and
	                        // no row changes.
	                        if (anzahlAktiveFahrzeuge.Count == 0)
	                        {
                                UserDatabase.Instance.ExecuteQuery("UPDATE Fahrzeug SET IsActive = 1 WHERE Id = (SELECT Id FROM Fahrzeug ORDER BY IsExample LIMIT 1)");
	                        }

	                        result = UpgradeResult.FahrzeugNurInFlottenapp;
	                    }
                    }
                }

                // Removes example vehicles for every edition. For Basic editions starting below
                // 2.1.0, the block above has already removed them, so this finds no rows.
                if (vorherigeVersion < new Version(2, 2, 2) && vorherigeVersion >= new Version(2, 0, 0))
                {
                    UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugPlaketteMap\t\t\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 1)");
                    UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugRegistrierungMap\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 1)");
                    UserDatabase.Instance.ExecuteQuery("DELETE FROM FahrzeugAusnahmeMap\t\t\t WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 1)");
                    UserDatabase.Instance.ExecuteQuery(@"DELETE FROM FahrzeugSondereigenschaftMap WHERE FahrzeugId IN (SELECT Id FROM Fahrzeug WHERE IsExample = 1)");
                    UserDatabase.Instance.ExecuteQuery("DELETE FROM Fahrzeug\t\t\t\t\t WHERE IsExample = 1");
                }

	            if (vorherigeVersion < new Version(2, 2, 3) && vorherigeVersion >= new Version(2, 0, 0))
	            {
                    // Sets the LegacyCamper flag for vehicle type ids 9 and 10.
                    UserDatabase.Instance.ExecuteQuery("UPDATE Fahrzeug SET LegacyCamper = 1 WHERE FahrzeugartId IN (9, 10)");
                }

	            if (vorherigeVersion < new Version(2, 3, 9) && vorherigeVersion >= new Version(2, 0, 0))
	            {
                    // Groups left without a badge after this delete get their default badge from
                    // PrüfeKonsistenz.
                    UserDatabase.Instance.ExecuteQuery(@"DELETE FROM FahrzeugPlaketteMap WHERE PlaketteId IN (10, 11, 23)");
                }

                // Runs on every call, even when the version did not change.
                PrüfeKonsistenz();
		    }
		    catch (Exception ex)
		    {
                // No step is rolled back, so after a failure both databases are dropped. The
                // result keeps any value set before the exception.
                ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(ex);
                SystemDatabase.DeleteDatabase();
		        UserDatabase.DeleteDatabase();
            }


		    // Stored after the try/catch, so a failed upgrade is recorded as done too.
		    SettingsManager.UpgradeFromVersion = aktuelleVersion.ToString();
            return result;
        }

        /// <summary>
        /// Stellt sicher, dass für jedes Fahrzeug die Plakettenwahlen nicht uneindeutig sind.
        /// </summary>
        private void PrüfeKonsistenz()
        {
            var plakettenRepo = new PlaketteRepository();
            var fahrzeugRepo = new FahrzeugRepository();
            var fahrzeugPlakettenMapRepo = new FahrzeugPlaketteMapRepository();

            try
            {
                var allCars = fahrzeugRepo.GetAll();
                // Each group pairs a badge group id with the ids of all badges in that group.
                var plakettengruppen = plakettenRepo.GetAll()
                    .GroupBy(p => p.PlakettengruppeId, p => p.Id)
                    .ToList();

                foreach (var fahrzeug in allCars)
                {
                    var fahrzeugplaketten = fahrzeugPlakettenMapRepo.GetByFahrzeug(fahrzeug);
                    var zukünftigeFahrzeugplaketten = new List<FahrzeugPlaketteMap>();
                    var ersatzPlaketten = new List<Plakette>();
                    foreach (var plakettengruppe in plakettengruppen)
                    {
                        // If a vehicle has several badges from one group, the last one in its list
                        // is kept. For example, with group A holding badges 5 and 7 in that order,
                        // badge 7 stays and badge 5 is deleted.
                        var gewählteGruppenplakette = fahrzeugplaketten.LastOrDefault(fpm => plakettengruppe.Contains(fpm.PlaketteId));

                        if (gewählteGruppenplakette != null)
                        {
                            zukünftigeFahrzeugplaketten.Add(gewählteGruppenplakette);
                            // Kept mappings are removed from this list. What remains are extra
                            // badges from one group and badges that belong to no group, and all of
                            // these are deleted below.
                            fahrzeugplaketten.Remove(gewählteGruppenplakette);
                        }
                        else
                        {
                            // A group where the vehicle has no badge gets that group's default
                            // badge.
                            var standardPlakette = plakettenRepo.GetDefaultByGruppe(plakettengruppe.Key);
                            ersatzPlaketten.Add(standardPlakette);
                        }
                    }

                    fahrzeugPlakettenMapRepo.DeleteMany(fahrzeugplaketten);
                    // New mappings are saved only for groups that had no badge. Kept mappings are
                    // left as they are.
                    fahrzeugPlakettenMapRepo.SaveMany(ersatzPlaketten.Select(p => new FahrzeugPlaketteMap(fahrzeug.Id, p.Id)));

                    // Wenn in einer Gruppe keine Plakette gefunden wird → standardPlakette wählen
                }
            }
            finally
            {
                // The finally block disposes all three repositories, even when a query throws.
                plakettenRepo.Dispose();
                fahrzeugPlakettenMapRepo.Dispose();
                fahrzeugRepo.Dispose();
            }
        }
    }
}
