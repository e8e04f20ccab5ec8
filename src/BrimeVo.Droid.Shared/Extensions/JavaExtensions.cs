/*
 * Wraps a .NET string in a Java.Lang.String for APIs expecting an ICharSequence.
 */
using System;
using Java.Lang;

namespace BrimeVo.Droid.Shared.Extensions
{
    public static class JavaExtensions
    {
        public static ICharSequence ToCharSequence(this string dotNetString)
        {
            return new Java.Lang.String(dotNetString);
        }
    }
}
