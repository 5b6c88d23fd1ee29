/*
 * Language DTOs: one grid row shape, reused as the list DTO and extended with Audit for saving.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class LanguageGridDto
{
    public int LanguageCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class LanguageListDto : LanguageGridDto { }

public class LanguageDto : LanguageGridDto
{
    public CreateModifyDto Audit { get; set; }
}
