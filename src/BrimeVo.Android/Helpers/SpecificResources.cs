/*
 * Exposes the generated string resource class for reflection-based lookups.
 */
using System;
using BrimeVo.Droid.Shared.Helpers;

namespace BrimeVo.Droid.Helpers
{
    public class SpecificResources : IAndroidResources
    {
        public Type StringType { get { return typeof(Resource.String); } }
    }
}
