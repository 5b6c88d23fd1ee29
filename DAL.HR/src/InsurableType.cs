/*
 * Three categories B, N and V, with implicit values 0, 1 and 2.
 */
namespace DAL.HR
{
    public enum InsurableType
    {
        B,
        N,
        V
    }
}
