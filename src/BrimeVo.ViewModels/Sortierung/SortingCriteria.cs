/*
 * Bundles a sort option for vehicle lists: an id, a display name, a key selector for ordering and
 * a selector that gives each vehicle's group label. ToString returns the name.
 */
using System;
using BrimeVo.Helpers;

namespace BrimeVo.ViewModels
{
    public class SortingCriteria : IIdentifiable
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Returning object lets one criterion sort by strings, numbers or dates alike. The keys
        /// from a single criterion must share one comparable type for ordering to work.
        /// </summary>
        public Func<FahrzeugViewModel, object> OrderFunc { get; private set; }
        public Func<FahrzeugViewModel, string> GroupFunc { get; private set; }

        public SortingCriteria(int id, string name, Func<FahrzeugViewModel, object> orderFunc, Func<FahrzeugViewModel, string> groupFunc)
        {
            Id = id;
            Name = name;
            OrderFunc = orderFunc;
            GroupFunc = groupFunc;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
