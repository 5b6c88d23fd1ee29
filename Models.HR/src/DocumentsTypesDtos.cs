using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of document types for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class DocumentsTypesListDto
{
    public int DocumentsTypesCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public int? ExpirationDuration { get; set; }
}

public class DocumentsTypesGridDto : DocumentsTypesListDto
{
}

public class DocumentsTypesDto : DocumentsTypesListDto
{
    public CreateModifyDto Audit { get; set; }
}
