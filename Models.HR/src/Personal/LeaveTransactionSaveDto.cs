/*
 * Save input of a leave transaction, adding no fields to LeaveTransactionDto.
 */
namespace Models.HR.Personal;

public class LeaveTransactionSaveDto : LeaveTransactionDto
{
}
