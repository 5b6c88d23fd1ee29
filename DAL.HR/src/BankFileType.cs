/*
 * Kinds of bank file. Salary, with the value 1, is the only kind.
 */
namespace DAL.HR
{
    public enum BankFileType
    {
        Salary = 1,
    }
}
