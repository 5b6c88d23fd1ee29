// Stands in for the maker's framework: SharedKernel.Global core enums, entity audit and common resources.
namespace SharedKernel.Global
{
    /// <summary>Which audit stamp CreateModifyDto.CreateFactory fills: the creation or the modification stamp.</summary>
    public enum FillOptions { Add, Modify }

    public enum Languages { Arabic, English }
}

namespace SharedKernel.Global.Entities
{
    /// <summary>Owned audit stamp carried by entities.</summary>
    [Microsoft.EntityFrameworkCore.Owned]
    public class Audit
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}

namespace SharedKernel.Global.Resource
{
    public static class CommonRes
    {
        public static string DataNotEditable => "This data can not be edited.";
        public static string NotExistdata => "The requested data does not exist";
    }
}
