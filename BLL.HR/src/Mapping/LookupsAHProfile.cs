/*
 * Registers AutoMapper maps for the first half of the HR lookups when the profile is built. Most
 * entities go through the private Lookup helper, which gives each one a one-way list map, a
 * one-way grid map and a two-way map with its save DTO. The rest are mapped one by one. Every map
 * here matches members by name alone. A member renamed on one side is then no longer copied, and
 * AutoMapper reports nothing unless configuration validation is run.
 */
using AutoMapper;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.BasicData.HumanResource;

namespace BLL.HR.Mapping;

/// <summary>
/// Maps of the lookups BankAccountType to HolidaysMap: entity to list, grid and save DTOs, and the save DTO
/// back to the entity. The Audit members go through the shared CreateModifyDto/Audit map.
/// </summary>
public class LookupsAHProfile : Profile
{
    public LookupsAHProfile()
    {
        Lookup<BankAccountType, BankAccountTypeListDto, BankAccountTypeGridDto, BankAccountTypeDto>();
        Lookup<Bank, BankListDto, BankGridDto, BankDto>();
        // BankFileDesign maps only to its DTO: there is no list or grid map, and nothing maps back
        // to the entity.
        CreateMap<BankFileDesign, BankFileDesignDto>();
        Lookup<BonusGift, BonusGiftListDto, BonusGiftGridDto, BonusGiftDto>();
        Lookup<BonusType, BonusTypeListDto, BonusTypeGridDto, BonusTypeDto>();
        Lookup<BusDirections, BusDirectionsListDto, BusDirectionsGridDto, BusDirectionsDto>();
        Lookup<CentralVacationType, CentralVacationTypeListDto, CentralVacationTypeGridDto, CentralVacationTypeDto>();
        Lookup<Cities, CitiesListDto, CitiesGridDto, CitiesDto>();
        // GroupBusDirection maps one way to the list DTO in Models.HR.BasicData, not to one from
        // the namespaces imported above.
        CreateMap<GroupBusDirection, Models.HR.BasicData.GroupBusDirectionListDto>();
        Lookup<Contract, ContractListDto, ContractGridDto, ContractDto>();
        Lookup<Currency, CurrencyListDto, CurrencyGridDto, CurrencyDto>();
        Lookup<DayRate, DayRateListDto, DayRateGridDto, DayRateDto>();
        Lookup<DocumentsTypes, DocumentsTypesListDto, DocumentsTypesGridDto, DocumentsTypesDto>();
        Lookup<EmployeeGrade, EmployeeGradeListDto, EmployeeGradeGridDto, EmployeeGradeDto>();
        Lookup<Faculty, FacultyListDto, FacultyGridDto, FacultyDto>();
        Lookup<FineSpecialization, FineSpecializationListDto, FineSpecializationGridDto, FineSpecializationDto>();
        Lookup<GeneralTerminatedReason, GeneralTerminatedReasonListDto, GeneralTerminatedReasonGridDto, GeneralTerminatedReasonDto>();
        Lookup<Grade, GradeListDto, GradeGridDto, GradeDto>();
        Lookup<Guest, GuestListDto, GuestGridDto, GuestDto>();
        Lookup<HealthIDType, HealthIDTypeListDto, HealthIDTypeGridDto, HealthIDTypeDto>();
        Lookup<HealthInsuranceTypes, HealthInsuranceTypeListDto, HealthInsuranceTypeGridDto, HealthInsuranceTypeDto>();
        // HealthInsuranceFamily uses a single DTO in both directions and has no list or grid map.
        CreateMap<HealthInsuranceFamily, HealthInsuranceFamilyDto>().ReverseMap();
        Lookup<HolidaysMap, HolidaysMapListDto, HolidaysMapGridDto, HolidaysMapDto>();
    }

    /// <summary>
    /// Only the save DTO gets ReverseMap, so this profile can never map a list or grid DTO back
    /// onto TEntity.
    /// </summary>
    private void Lookup<TEntity, TListDto, TGridDto, TDto>()
    {
        CreateMap<TEntity, TListDto>();
        CreateMap<TEntity, TGridDto>();
        CreateMap<TEntity, TDto>().ReverseMap();
    }
}
