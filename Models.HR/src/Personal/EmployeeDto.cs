/*
 * Employee DTO: the base fields plus a non-nullable EmployeeCode, unlike the save DTO's nullable
 * one.
 */
namespace Models.HR.Personal;

public class EmployeeDto : EmployeeBaseDto
{
    public int EmployeeCode { get; set; }
}
