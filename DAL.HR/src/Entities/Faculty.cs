/*
 * Faculty lookup row keyed by a short code, so codes fall within -32768 to 32767.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Faculty lookup.
    /// </summary>
    public class Faculty
    {
        public short FacultyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
