/*
 * City lookup keyed by an int CityCode, the same type as Employee.CityCode, BirthCityCode and
 * IdCityCode.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// City lookup.
    /// </summary>
    public class Cities
    {
        public int CityCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
