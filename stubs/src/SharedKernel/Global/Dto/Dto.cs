// Stands in for the maker's framework: SharedKernel.Global.Dto (search request, audit stamp, branch row).
using DALTATO.ExtensionMethods.Paging;

namespace SharedKernel.Global.Dto
{
    /// <summary>Request body of every paged search: free text or field filters, plus the page/sort request.</summary>
    public class QuickSearchDto
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public PagingRequest PagingRequest { get; set; }

        public void SetSortByCustomColumn(string column, SortDirection direction)
        {
            PagingRequest.SortColumn = column;
            PagingRequest.SortDirection = direction;
        }
    }

    /// <summary>DTO-side audit stamp.</summary>
    public class CreateModifyDto
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        public static CreateModifyDto CreateFactory(int actionBy, DateTime actionDate, FillOptions fillOptions = FillOptions.Add)
        {
            return fillOptions == FillOptions.Modify
                ? new CreateModifyDto { ModifiedBy = actionBy, ModificationDate = actionDate }
                : new CreateModifyDto { CreatedBy = actionBy, CreationDate = actionDate };
        }
    }

    /// <summary>Row of the ERP client's Branches table.</summary>
    public class BranchModel
    {
        public int Serial { get; set; }
        public string DCenterFolderName { get; set; }
        public string PayrollServerName { get; set; }
        public string PayrollDataBaseName { get; set; }
        public string LogDatabaseName { get; set; }
    }
}
