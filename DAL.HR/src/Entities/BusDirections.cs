/*
 * Lookup keyed by an int DirectionCode, with English and Arabic names and an audit stamp. Unlike
 * several sibling lookups, it has no Serial.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Bus direction lookup.
    /// </summary>
    public class BusDirections
    {
        public int DirectionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
