/*
 * Insurance type setup row keyed by a byte code (0 to 255). It holds office and company text,
 * calculation options and a set of nullable percentage and salary limit values.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class InsuranceType
    {
        public byte InsuranceCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Serial { get; set; }
        public string Area { get; set; }
        public string Office { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// Same byte type as Nationality.NationalityCode.
        /// </summary>
        public byte? MandatoryNationality { get; set; }
        public byte? InsuranceLocal { get; set; }
        public byte? SCCalculateWay { get; set; }
        public bool? Closed { get; set; }
        public double? PercentOfSC { get; set; }
        public double? PercentOfPool { get; set; }
        public double? ExemptionPercentage { get; set; }
        public double? MaximumExemption { get; set; }
        /// <summary>
        /// These are plain properties with no checks, so this class does not keep the minimum and
        /// maximum insurance basic salary in order.
        /// </summary>
        public double? MaximumInsuranceBasicSalary { get; set; }
        public double? MinimumInsuranceBasicSalary { get; set; }
        public double? BMAX { get; set; }
        public double? BE { get; set; }
        public double? BC { get; set; }
        public double? MinimumBasic { get; set; }
        public Audit Audit { get; set; }
    }
}
