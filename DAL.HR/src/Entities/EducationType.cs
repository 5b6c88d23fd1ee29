/*
 * Lookup keyed by an int code with English and Arabic names, without a Serial or an audit stamp.
 */
namespace DAL.HR.Entities
{
    /// <summary>
    /// Education type lookup.
    /// </summary>
    public class EducationType
    {
        public int EducationTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
