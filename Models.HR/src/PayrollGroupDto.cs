/*
 * Payroll group DTOs: the grid row, with Serial and Closed, is reused unchanged as the list DTO
 * and extended with Audit for saving.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class PayrollGroupGridDto
{
    public int PayrollGroupCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? Closed { get; set; }
}

public class PayrollGroupListDto : PayrollGroupGridDto { }

public class PayrollGroupDto : PayrollGroupGridDto
{
    public CreateModifyDto Audit { get; set; }
}
