/*
 * Registers AutoMapper maps for the second half of the HR lookups when the profile is built. Most
 * entities go through the Lookup helper. The others are written out because their set of DTOs
 * differs or because one of their maps builds a label. The two labels, on ResignationReason's grid
 * and TaxSheet's list, read AppConfiguration.IsArabic when the map runs. The same row can
 * therefore map to Arabic or non-Arabic text depending on that setting.
 */
using AutoMapper;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.BasicData.HumanResource;

namespace BLL.HR.Mapping;

/// <summary>
/// Maps of the lookups InstallmentType to WorkQuitTypes: entity to list, grid and save DTOs, and the
/// save DTO back to the entity. The Audit members go through the shared CreateModifyDto/Audit map.
/// </summary>
public class LookupsIZProfile : Profile
{
    public LookupsIZProfile()
    {
        Lookup<InstallmentType, InstallmentTypeListDto, InstallmentTypeGridDto, InstallmentTypeDto>();
        Lookup<InsuranceType, InsuranceTypeListDto, InsuranceTypeGridDto, InsuranceTypeDto>();
        Lookup<Insurer, InsurerListDto, InsurerGridDto, InsurerDto>();
        Lookup<InvestigationRelatedTypes, InvestigationRelatedTypeListDto, InvestigationRelatedTypeGridDto, InvestigationRelatedTypeDto>();
        Lookup<KeepingType, KeepingTypeListDto, KeepingTypeGridDto, KeepingTypeDto>();
        Lookup<Language, LanguageListDto, LanguageGridDto, LanguageDto>();
        Lookup<MaritalStatus, MaritalStatusListDto, MaritalStatusGridDto, MaritalStatusDto>();
        Lookup<MedicalType, MedicalTypeListDto, MedicalTypeGridDto, MedicalTypeDto>();
        Lookup<Military, MilitaryListDto, MilitaryGridDto, MilitaryDto>();
        Lookup<Nationality, NationalityListDto, NationalityGridDto, NationalityDto>();
        Lookup<PayrollGroup, PayrollGroupListDto, PayrollGroupGridDto, PayrollGroupDto>();
        Lookup<PenaltiesList, PenaltiesListListDto, PenaltiesListGridDto, PenaltiesListDto>();
        Lookup<PenaltyCategories, PenaltyCategoriesListDto, PenaltyCategoriesGridDto, PenaltyCategoriesDto>();
        Lookup<Pension, PensionListDto, PensionGridDto, PensionDto>();
        Lookup<PromotionReason, PromotionReasonListDto, PromotionReasonGridDto, PromotionReasonDto>();
        Lookup<Qualification, QualificationListDto, QualificationGridDto, QualificationDto>();
        Lookup<RelativeTypes, RelativeTypesListDto, RelativeTypesGridDto, RelativeTypesDto>();
        // Religion has a grid map and a two-way save map, but this profile defines no Religion
        // list map.
        CreateMap<Religion, ReligionGridDto>();
        CreateMap<Religion, ReligionDto>().ReverseMap();
        // ResignationReason's two-way map uses ResignationReasonSaveDto rather than a plain Dto.
        // Its grid map below builds GeneralTerminatedReasonName: a navigation that is null when
        // mapped gives "", and otherwise the result is a leading space plus Arabic_Name or Name.
        // For example, with IsArabic false and Name "Retired", the result is " Retired".
        CreateMap<ResignationReason, ResignationReasonListDto>();
        CreateMap<ResignationReason, ResignationReasonSaveDto>().ReverseMap();
        // The labels below are built as the services' own projections build them.
        CreateMap<ResignationReason, ResignationReasonGridDto>().ForMember(d => d.GeneralTerminatedReasonName, o => o.MapFrom(s =>
            s.GeneralTerminatedCodeNavigation == null ? "" : " " + (AppConfiguration.IsArabic ? s.GeneralTerminatedCodeNavigation.Arabic_Name : s.GeneralTerminatedCodeNavigation.Name)));
        // Restaurant has a list map and a two-way save map but no grid map.
        CreateMap<Restaurant, RestaurantListDto>();
        CreateMap<Restaurant, RestaurantDto>().ReverseMap();
        Lookup<SocialInsuranceJob, SocialInsuranceJobListDto, SocialInsuranceJobGridDto, SocialInsuranceJobDto>();
        Lookup<Specialization, SpecializationListDto, SpecializationGridDto, SpecializationDto>();
        Lookup<SubContractGroups, SubContractGroupsListDto, SubContractGroupsGridDto, SubContractGroupsDto>();
        // TaxSheet's grid and save maps copy by name; only its list map builds a label.
        CreateMap<TaxSheet, TaxSheetGridDto>();
        CreateMap<TaxSheet, TaxSheetDto>().ReverseMap();
        // The label joins Serial and the current language's name with a hyphen. Serial 4 with Name
        // "General" gives "4-General" when IsArabic is false, and a null name gives "4-" through
        // C# string concatenation.
        CreateMap<TaxSheet, TaxSheetListDto>().ForMember(d => d.TaxSheetName, o => o.MapFrom(s => AppConfiguration.IsArabic ? s.Serial + "-" + s.Arabic_Name : s.Serial + "-" + s.Name));
        Lookup<TimeScheduleType, TimeScheduleTypeListDto, TimeScheduleTypeGridDto, TimeScheduleTypeDto>();
        Lookup<University, UniversityListDto, UniversityGridDto, UniversityDto>();
        Lookup<VacationCalculationMethods, VacationCalculationMethodsListDto, VacationCalculationMethodsGridDto, VacationCalculationMethodsDto>();
        Lookup<VacationCollectType, VacationCollectTypeListDto, VacationCollectTypeGridDto, VacationCollectTypeDto>();
        Lookup<VacationType, VacationTypeListDto, VacationTypeGridDto, VacationTypeDto>();
        Lookup<WorkQuitTypes, WorkQuitTypesListDto, WorkQuitTypesGridDto, WorkQuitTypesDto>();
    }

    /// <summary>
    /// Identical to the helper in LookupsAHProfile: the list and grid maps go one way, and only the
    /// save DTO maps back onto the entity.
    /// </summary>
    private void Lookup<TEntity, TListDto, TGridDto, TDto>()
    {
        CreateMap<TEntity, TListDto>();
        CreateMap<TEntity, TGridDto>();
        CreateMap<TEntity, TDto>().ReverseMap();
    }
}
