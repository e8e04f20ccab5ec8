/*
 * Exception that carries the vehicle and country view models, so a handler can read which vehicle
 * lacked Plaketten for which country.
 */
using System;

namespace BrimeVo.ViewModels.Einfahrstatus
{
	public class MissingPlaketteException : Exception
	{
		public FahrzeugViewModel Fahrzeug { get; }
		public LandViewModel Land { get; }

		public MissingPlaketteException(string message, FahrzeugViewModel fahrzeug, LandViewModel land) : base(message)
		{
            Fahrzeug = fahrzeug;
            Land = land;
        }
		/// <summary>
		/// Both arguments must be non-null, because the default message reads fahrzeug.Name and
		/// land.Titel before the base constructor runs.
		/// </summary>
		public MissingPlaketteException(FahrzeugViewModel fahrzeug, LandViewModel land) : this($"Das Fahrzeug {fahrzeug.Name} hat keine Plaketten des Landes {land.Titel}.", fahrzeug, land) { }
	}
}
