/*
 * Restaurant lookup with an int key and English and Arabic names.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class Restaurant
    {
        public int RestaurantCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
