/*
 * Registers the AutoMapper maps between HR entities, read models and DTOs, all built in the
 * constructor. Two helpers reduce repetition: Both declares a pair of opposite maps, and Record
 * declares the three maps that a personal record service uses. The open generic PagingResult map
 * works with these element maps, so a service can map a paged query of entities straight to a
 * paged result of grid DTOs. A few maps set custom members, such as the audit conditions and the
 * contract renewal display strings.
 */
using AutoMapper;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Entities.Attendance;
using DAL.HR.Entities.Chat;
using DAL.HR.Entities.Personal;
using DAL.HR.Model;
using DAL.HR.Model.Attendance;
using DAL.HR.models;
using Models.HR;
using Models.HR.Attendance;
using Models.HR.BasicData.HumanResource;
using Models.HR.BasicData.Payroll;
using Models.HR.Chat;
using Models.HR.Personal;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Entities;
using SharedKernel.Global.Helper;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR.Mapping;

/// <summary>
/// Paged results, the audit stamp, and the maps of the employee, promotion, contract renewal,
/// criminal investigation, attendance, chat, pay band, HR common and personal record services.
/// DTO to entity maps are declared one way only, so that no name is unflattened into a navigation.
/// </summary>
public class CoreProfile : Profile
{
    public CoreProfile()
    {
        // Works for any element pair that has its own map. For example, PagingResult<WorkCube> to
        // PagingResult<WorkCubeGridDto> uses the WorkCube grid map that Record declares further
        // down.
        CreateMap(typeof(PagingResult<>), typeof(PagingResult<>));
        // Audit to CreateModifyDto and the reverse are separate maps, so the reverse can carry its
        // own conditions.
        CreateMap<Audit, CreateModifyDto>();
        // Mapped onto a stored row, the request's empty creation fields leave the stored ones alone.
        CreateMap<CreateModifyDto, Audit>()
            .ForMember(d => d.CreatedBy, o => o.Condition((s, d) => d.CreatedBy == 0))
            .ForMember(d => d.CreationDate, o => o.Condition((s, d) => d.CreationDate == default));

        CreateMap<Employee, EmployeeDto>();
        CreateMap<Employee, EmployeeGetByIdDto>();
        // Employee images are stored under the GUID, or the code when there is none.
        CreateMap<Employee, EmployeeListDto>().ForMember(d => d.EmployeeImageFolder, o => o.MapFrom(s => s.EmployeeGuide ?? s.EmployeeCode.ToString()));
        // Maps the save DTO to the entity only; no Employee to EmployeeSaveDto map is declared.
        CreateMap<EmployeeSaveDto, Employee>();
        Both<SalaryDetail, SalaryDetailGridDto>();
        Both<SocialInsurance, SocialInsuranceDto>();
        Both<EmployeesExtend, EmployeesExtendDto>();
        // A map from a type to itself lets Map build a new SearchEmployeeModel from an existing
        // one.
        CreateMap<SearchEmployeeModel, SearchEmployeeModel>();

        Both<Promotion, PromotionSelectDto>();
        Both<SalaryDetailOld, SalaryDetailOldSaveDto>();

        // The grid map below chooses Arabic or other names from AppConfiguration.IsArabic and
        // formats dates. A null RenewalDate becomes "", and a set one becomes yyyy-MM-dd text.
        Both<ContractsRenewal, ContractsRenewalSaveDto>();
        // The list's display fields, built as the renewal searches build them.
        CreateMap<ContractsRenewal, ContractsRenewalGridDto>()
            .ForMember(d => d.EmployeeCode, o => o.MapFrom(s => s.EmployeeCode + "-" + (AppConfiguration.IsArabic ? s.EmployeeCodeNavigation.Arabic_Name : s.EmployeeCodeNavigation.Name)))
            .ForMember(d => d.PositionCode, o => o.MapFrom(s => s.EmployeeCodeNavigation.PositionCodeNavigation == null ? "" :
                s.EmployeeCodeNavigation.PositionCode + "-" + (AppConfiguration.IsArabic ? s.EmployeeCodeNavigation.PositionCodeNavigation.Arabic_Name : s.EmployeeCodeNavigation.PositionCodeNavigation.Name)))
            .ForMember(d => d.HiringDate, o => o.MapFrom(s => HRCommonFunctions.FormatDate(s.EmployeeCodeNavigation.HiringDate, s.EmployeeCodeNavigation.HiringDateHijri)))
            .ForMember(d => d.RenewalDate, o => o.MapFrom(s => s.RenewalDate != null ? s.RenewalDate.Value.ToString("yyyy-MM-dd") : ""))
            .ForMember(d => d.ContractDateOld, o => o.MapFrom(s => HRCommonFunctions.FormatDate(s.ContractDateOld, s.ContractDateOldHijri)))
            .ForMember(d => d.ContractDateNew, o => o.MapFrom(s => HRCommonFunctions.FormatDate(s.ContractDateNew, s.ContractDateNewHijri)))
            .ForMember(d => d.ContractExpireDateOld, o => o.MapFrom(s => HRCommonFunctions.FormatDate(s.ContractExpireDateOld, s.ContractExpireDateOldHijri)))
            .ForMember(d => d.ContractExpireDateNew, o => o.MapFrom(s => HRCommonFunctions.FormatDate(s.ContractExpireDateNew, s.ContractExpireDateNewHijri)))
            .ForMember(d => d.ContractCodeOld, o => o.MapFrom(s => s.ContractCodeOldNavigation == null ? "" : " " + (AppConfiguration.IsArabic ? s.ContractCodeOldNavigation.Arabic_Name : s.ContractCodeOldNavigation.Name)))
            .ForMember(d => d.ContractCodeNew, o => o.MapFrom(s => s.ContractCodeNewNavigation == null ? "" : " " + (AppConfiguration.IsArabic ? s.ContractCodeNewNavigation.Arabic_Name : s.ContractCodeNewNavigation.Name)));
        Record<EmployeeCriminalInvestigation, EmployeeCriminalInvestigationDto, EmployeeCriminalInvestigationGridDto, EmployeeCriminalInvestigationSaveDto>();

        // Time sheets map in one direction at each step: the read model to the DTO, then the DTO
        // to the stored entity.
        CreateMap<TimeSheetModel, TimeSheetDto>();
        CreateMap<TimeSheetDto, TimeSheet>();
        Both<UserModifyAttendance, UserModifyAttendanceDto>();
        Both<CloseAttendance, CloseAttendanceDto>();
        Both<CloseAttendanceDetail, CloseAttendanceDetailDto>();

        Both<ChatRoom, ChatRoomDto>();
        Both<ChatRoomMessage, ChatRoomMessageDto>();

        // Basis gets the record maps plus a list map. Education types and positions map only from
        // the entity.
        Record<Basis, BasisDto, BasisGridDto, BasisSaveDto>();
        CreateMap<Basis, BasisListDto>();
        CreateMap<EducationType, EducationTypeListDto>();
        CreateMap<Position, PositionDto>();

        Record<EmployeeHealthIDCard, EmployeeHealthIDCardDto, EmployeeHealthIDCardGridDto, EmployeeHealthIDCardSaveDto>();
        Record<HealthCard, HealthCardDto, HealthCardGridDto, HealthCardSaveDto>();
        Record<Keeping, KeepingDto, KeepingGridDto, KeepingSaveDto>();
        // The permit, military and marital status services use these maps: GetById uses the detail
        // map, GetAll uses the grid map and Save uses the save DTO map.
        Record<WorkCube, WorkCubeDto, WorkCubeGridDto, WorkCubeSaveDto>();
        Record<MilitaryData, MilitaryDataDto, MilitaryDataGridDto, MilitaryDataSaveDto>();
        Record<ChangeMaritalStatus, ChangeMaritalStatusDto, ChangeMaritalStatusGridDto, ChangeMaritalStatusSaveDto>();
        Record<LeaveTransaction, LeaveTransactionDto, LeaveTransactionGridDto, LeaveTransactionSaveDto>();
        // Leave transactions and penalties also map to further DTO shapes beyond their record
        // maps.
        CreateMap<LeaveTransaction, EmployeeLeaveTransactionComprehensiveDto>();
        Record<EmployeeResignationReason, EmployeeResignationReasonDto, EmployeeResignationGridDto, EmployeeResignationSaveDto>();
        Record<Penalties, PenaltiesDto, PenaltiesGridDto, PenaltiesSaveDto>();
        CreateMap<Penalties, PenaltyLevelResultDto>();
        CreateMap<Penalties, EmployeePenaltyComprehensiveDto>();
    }

    /// <summary>
    /// Declares both directions with default member matching, so custom member rules need a
    /// separate CreateMap.
    /// </summary>
    private void Both<TA, TB>()
    {
        CreateMap<TA, TB>();
        CreateMap<TB, TA>();
    }

    /// <summary>
    /// Entity to detail and grid DTO, save DTO to entity.
    /// </summary>
    private void Record<TEntity, TDto, TGrid, TSave>()
    {
        CreateMap<TEntity, TDto>();
        CreateMap<TEntity, TGrid>();
        // Only the save DTO maps back, so this profile cannot map a detail or grid DTO onto an
        // entity.
        CreateMap<TSave, TEntity>();
    }
}
