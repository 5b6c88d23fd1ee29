/*
 * Gives an amount's effect as a sign: Deduction is -1 and Income is +1.
 */
namespace DAL.HR
{
    public enum EffectType
    {
        Deduction = -1,
        Income = 1
    }
}
