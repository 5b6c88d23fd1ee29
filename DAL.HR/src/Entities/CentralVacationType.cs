/*
 * Lookup whose int key is named VacationCode rather than after the class, with a text Serial,
 * English and Arabic names, and an audit stamp.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Central vacation type lookup.
    /// </summary>
    public class CentralVacationType
    {
        public int VacationCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
