using AutoMapper;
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
        CreateMap(typeof(PagingResult<>), typeof(PagingResult<>));
        Both<CreateModifyDto, Audit>();

        CreateMap<Employee, EmployeeDto>();
        CreateMap<Employee, EmployeeGetByIdDto>();
        // Employee images are stored under the GUID, or the code when there is none.
        CreateMap<Employee, EmployeeListDto>().ForMember(d => d.EmployeeImageFolder, o => o.MapFrom(s => s.EmployeeGuide ?? s.EmployeeCode.ToString()));
        CreateMap<EmployeeSaveDto, Employee>();
        Both<SalaryDetail, SalaryDetailGridDto>();
        Both<SocialInsurance, SocialInsuranceDto>();
        Both<EmployeesExtend, EmployeesExtendDto>();
        CreateMap<SearchEmployeeModel, SearchEmployeeModel>();

        Both<Promotion, PromotionSelectDto>();
        Both<SalaryDetailOld, SalaryDetailOldSaveDto>();

        Both<ContractsRenewal, ContractsRenewalSaveDto>();
        CreateMap<ContractsRenewal, ContractsRenewalGridDto>();
        Record<EmployeeCriminalInvestigation, EmployeeCriminalInvestigationDto, EmployeeCriminalInvestigationGridDto, EmployeeCriminalInvestigationSaveDto>();

        CreateMap<TimeSheetModel, TimeSheetDto>();
        CreateMap<TimeSheetDto, TimeSheet>();
        Both<UserModifyAttendance, UserModifyAttendanceDto>();
        Both<CloseAttendance, CloseAttendanceDto>();
        Both<CloseAttendanceDetail, CloseAttendanceDetailDto>();

        Both<ChatRoom, ChatRoomDto>();
        Both<ChatRoomMessage, ChatRoomMessageDto>();

        Record<Basis, BasisDto, BasisGridDto, BasisSaveDto>();
        CreateMap<Basis, BasisListDto>();
        CreateMap<EducationType, EducationTypeListDto>();
        CreateMap<Position, PositionDto>();

        Record<EmployeeHealthIDCard, EmployeeHealthIDCardDto, EmployeeHealthIDCardGridDto, EmployeeHealthIDCardSaveDto>();
        Record<HealthCard, HealthCardDto, HealthCardGridDto, HealthCardSaveDto>();
        Record<Keeping, KeepingDto, KeepingGridDto, KeepingSaveDto>();
        Record<WorkCube, WorkCubeDto, WorkCubeGridDto, WorkCubeSaveDto>();
        Record<MilitaryData, MilitaryDataDto, MilitaryDataGridDto, MilitaryDataSaveDto>();
        Record<ChangeMaritalStatus, ChangeMaritalStatusDto, ChangeMaritalStatusGridDto, ChangeMaritalStatusSaveDto>();
        Record<LeaveTransaction, LeaveTransactionDto, LeaveTransactionGridDto, LeaveTransactionSaveDto>();
        Record<EmployeeResignationReason, EmployeeResignationReasonDto, EmployeeResignationGridDto, EmployeeResignationSaveDto>();
        Record<Penalties, PenaltiesDto, PenaltiesGridDto, PenaltiesSaveDto>();
        CreateMap<Penalties, PenaltyLevelResultDto>();
        CreateMap<Penalties, EmployeePenaltyComprehensiveDto>();
    }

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
        CreateMap<TSave, TEntity>();
    }
}
