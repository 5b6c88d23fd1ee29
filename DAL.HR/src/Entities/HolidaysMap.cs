using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// A public holiday on a given day, optionally tied to a religion. Serial is the key.
    /// </summary>
    public class HolidaysMap
    {
        public long Serial { get; set; }
        public DateTime? DayDate { get; set; }
        public int? MyYear { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public byte? ReligionCode { get; set; }
        public Religion ReligionNavigation { get; set; }
        public Audit Audit { get; set; }
    }
}
