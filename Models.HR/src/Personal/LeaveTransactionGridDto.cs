/*
 * Grid row of a leave transaction, adding no fields to LeaveTransactionDto.
 */
namespace Models.HR.Personal;

public class LeaveTransactionGridDto : LeaveTransactionDto
{
}
