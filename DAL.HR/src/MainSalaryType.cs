/*
 * Main salary parts: Basic is 1, SocialIncrease is 2 and OtherAllowance is 3.
 */
namespace DAL.HR
{
    public enum MainSalaryType
    {
        Basic = 1,
        SocialIncrease = 2,
        OtherAllowance = 3
    }
}
