/*
 * Penalty category lookup with an int key, a string serial under its own name and a nullable
 * Closed flag.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class PenaltyCategories
    {
        public int PenaltyCategoryCode { get; set; }
        public string PenaltyCategoriesSerial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public Audit Audit { get; set; }
    }
}
