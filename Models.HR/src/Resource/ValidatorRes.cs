/*
 * Supplies validation message texts as static read-only properties, each getter returning a fixed
 * English string.
 */
namespace Models.HR.Resource;

/// <summary>
/// Validation messages.
/// </summary>
public static class ValidatorRes
{
    public static string EmployeeNotFoundMsg => "Employee not found";
    public static string InsuranceTypeBothPercentOfPoolExemptionNotValid => "Percent of pool cannot be combined with an exemption percentage or a maximum exemption";
    public static string NewContractExpiryAfterStartMsg => "The new contract expiry date must be after its start date";
    public static string NewContractStartAfterOldExpiryMsg => "The new contract must start after the current contract expires";
    /// <summary>
    /// The {0} placeholder is meant to be replaced with the last closing date by a formatting call;
    /// if the text is shown unformatted, the braces appear as they are.
    /// </summary>
    public static string PromotionDateMustBeAfterLastClosingDate => "Promotion date must be after the last closing date {0}";
    public static string PromotionReasonCodeRequired => "Promotion reason is required";
}
