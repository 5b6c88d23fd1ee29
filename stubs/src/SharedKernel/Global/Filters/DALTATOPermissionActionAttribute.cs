// Stands in for the maker's framework: SharedKernel.Global.Filters (ERP permission codes; the sign-in service is not rebuilt).
namespace SharedKernel.Global.Filters
{
    /// <summary>Keeps the permission codes an action requires; checks nothing.</summary>
    public class DALTATOPermissionActionAttribute : Attribute
    {
        public DALTATOPermissionActionAttribute(params int[] codes) => Codes = codes;

        public int[] Codes { get; }
    }
}
