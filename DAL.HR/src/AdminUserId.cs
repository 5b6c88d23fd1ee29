/*
 * Named admin user ids. The only member, DALTATO, has the value 1.
 */
namespace DAL.HR
{
    public enum AdminUserId
    {
        DALTATO = 1
    }
}
