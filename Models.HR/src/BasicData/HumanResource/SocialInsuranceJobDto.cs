/*
 * The grid DTO holds a string code and two names, and the two DTOs that derive from it add
 * nothing.
 */
namespace Models.HR.BasicData.HumanResource;

public class SocialInsuranceJobGridDto
{
    public string SocialInsuranceJobCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class SocialInsuranceJobListDto : SocialInsuranceJobGridDto { }

public class SocialInsuranceJobDto : SocialInsuranceJobGridDto { }
