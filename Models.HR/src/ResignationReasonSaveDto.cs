/*
 * Resignation reason DTOs: the list DTO carries the saveable fields, including
 * GeneralTerminatedCode, and the save DTO adds Audit to it.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class ResignationReasonListDto
{
    public byte ResignationCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? NotCalculatedWithTurnover { get; set; }
    public bool? Closed { get; set; }
    public int? GeneralTerminatedCode { get; set; }
}

public class ResignationReasonSaveDto : ResignationReasonListDto
{
    public CreateModifyDto Audit { get; set; }
}

/// <summary>
/// This grid row does not inherit from the list DTO, and it holds GeneralTerminatedReasonName in
/// place of GeneralTerminatedCode.
/// </summary>
public class ResignationReasonGridDto
{
    public byte ResignationCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? NotCalculatedWithTurnover { get; set; }
    public bool? Closed { get; set; }
    public string GeneralTerminatedReasonName { get; set; }
}
