/*
 * ZoneLesezeichen row holding a Zone Id and when it was added.
 */
using System;

namespace BrimeVo.Models
{
    public class ZoneLesezeichen : DatabaseObject
    {
        public int ZoneId { get; set; }
        public DateTime AddedDate { get; set; }
    }
}
