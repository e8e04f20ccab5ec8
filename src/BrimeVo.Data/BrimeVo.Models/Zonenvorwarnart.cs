/*
 * Zonenvorwarnart row holding its Gültigkeit as a TimeSpan.
 */
using System;

namespace BrimeVo.Models
{
    public class Zonenvorwarnart : DatabaseObject
    {
        public TimeSpan Gültigkeit { get; set; }
    }
}
