/*
 * Declares one read-only property, StringType, returning a System.Type.
 */
using System;
using Android.Runtime;

namespace BrimeVo.Droid.Shared.Helpers
{
    public interface IAndroidResources
    {
        Type StringType { get; }
    }
}
