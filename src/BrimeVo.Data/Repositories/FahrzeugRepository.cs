using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	/// <summary>
	/// Vehicles live in the user database; at most one is meant to be IsActive.
	/// </summary>
	public class FahrzeugRepository : RepositoryBase<Fahrzeug>
	{
		/// <summary>
		/// Counts write calls, not rows: SaveMany with ten vehicles adds 1. Deletes count as well.
		/// </summary>
		public static int SaveCount { get; private set; }
		public static int FilterCount { get; set; }

		public FahrzeugRepository() : base(UserDatabase.Instance) { }

		public override int Save(Fahrzeug obj)
		{
			SaveCount++;
			return base.Save(obj);
		}
		public override int SaveMany(IEnumerable<Fahrzeug> items)
		{
			SaveCount++;
			return base.SaveMany(items);
		}

		public override int Delete(Fahrzeug obj)
		{
			SaveCount++;
			return base.Delete(obj);
		}
		public override int DeleteMany(IEnumerable<Fahrzeug> items)
		{
			SaveCount++;
			return base.DeleteMany(items);
		}

		/// <summary>
		/// Setzt das aktive Fahrzeug neu
		/// </summary>
		public void SetActiveFahrzeug(Fahrzeug newActiveFahrzeug)
		{
			// Null is ignored and leaves the active vehicle unchanged.
			if (newActiveFahrzeug == null)
				return;

			// The check is skipped because it could itself mark a vehicle active and save it.
			var currentActiveFahrzeug = GetActiveFahrzeug(skipConsistencyCheck: true);
			if (currentActiveFahrzeug?.Id == newActiveFahrzeug.Id)
				return;

			// The old vehicle is cleared first, so a failed second save leaves none active rather
			// than two.
			if (currentActiveFahrzeug != null)
			{
				currentActiveFahrzeug.IsActive = false;
				Save(currentActiveFahrzeug);
			}
			newActiveFahrzeug.IsActive = true;
			Save(newActiveFahrzeug);
		}

		/// <summary>
		/// Gibt das aktuell aktive Fahrzeug zurück.
		/// Falls keines als aktiv markiert ist, wird das erste Vehikel als solches markiert und zurückgegeben
		/// </summary>
		/// <returns>Das aktive Fahrzeug</returns>
		public Fahrzeug GetActiveFahrzeug()
		{
			return GetActiveFahrzeug(false);
		}

		/// <summary>
		/// Gibt das aktuell aktive Fahrzeug zurück.
		/// </summary>
		/// <param name="skipConsistencyCheck">Falls true, wird nicht geprüft ob Datenbank-Inkonsistenzen vorliegen.<br/>(z.B wenn mehrere oder kein Fahrzeug als aktiv markiert sind)</param>
		/// <returns>Das aktive Fahrzeug</returns>
		public Fahrzeug GetActiveFahrzeug(bool skipConsistencyCheck)
		{
			var activeFahrzeuge = Table.Where(f => f.IsActive).ToList();

			if (skipConsistencyCheck)
				return activeFahrzeuge.FirstOrDefault();

			// Keeps the first active row and clears the rest; which row survives depends on table
			// order.
			if (activeFahrzeuge.Count > 1)
				SaveMany(activeFahrzeuge.Skip(1).Select(f => { f.IsActive = false; return f; })); // Alle außer einem zurücksetzen
			else if (activeFahrzeuge.Count == 0)
			{
				// With none active, the first row is activated and saved. An empty table gives
				// null.
				var firstFahrzeug = GetFirst();
				if (firstFahrzeug == null)
					return null;

				firstFahrzeug.IsActive = true;
				Save(firstFahrzeug);
				return firstFahrzeug;
			}
			return activeFahrzeuge.First();
		}

		public List<Fahrzeug> GetMeineFahrzeuge()
		{
			return Table.Where(f => !f.IsExample).ToList();
		}

		/// <summary>
		/// Hat der User schon ein Fahrzeug erstellt, gibt er diese zurück. Ansonsten gibt er die Beispielfahrzeuge zurück.
		/// </summary>
		public Fahrzeug GetFirstPrioritizedByMeineFahrzeuge()
		{
			// False sorts before true, so user vehicles come before example vehicles.
			return Table.OrderBy(f => f.IsExample).FirstOrDefault();
		}

		/// <summary>
		/// Gibt das erste vom User erstellte Fahrzeug zurück, oder null falls der User noch keines erstellt hat
		/// </summary>
		public Fahrzeug GetFirstByMeineFahrzeug()
		{
			return Table.Where(f => !f.IsExample).FirstOrDefault();
		}
	}
}
