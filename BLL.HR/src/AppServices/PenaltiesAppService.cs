/*
 * Records the penalties given to employees through the penalties repository. A new penalty gets
 * the next numeric Serial, which payroll uses as the row key. The audit stamp is held in
 * AuditNavigation and is filled from LogData; on edit the repository keeps the stored creation
 * stamp. Writes commit and then mirror the penalty into payroll when the sync setting is on.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using DAL.HR.Model;
using DAL.HR.models;
using Models.HR.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices;

public class PenaltiesAppService : IPenaltiesAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public PenaltiesAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public PenaltiesDto GetById(int id)
    {
        var penalty = _unitOfWork.PenaltiesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<PenaltiesDto>(penalty);
    }

    public IList<PenaltiesDto> GetAll()
    {
        return _mapper.Map<List<PenaltiesDto>>(_unitOfWork.PenaltiesRepository.GetAll());
    }

    public PagingResult<PenaltiesGridDto> GetAllSearch(SearchPenaltiesModel search)
    {
        var query = _unitOfWork.PenaltiesRepository.GetAllPenaltiesSearchAsQueryable(search);
        return _mapper.Map<PagingResult<PenaltiesGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public int Save(PenaltiesSaveDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var penalty = _mapper.Map<Penalties>(model);
        if (id == null)
        {
            penalty.Serial = GetNextSerial();
            penalty.AuditNavigation = new AuditNavigation { CreatedBy = LogData.ActionBy, CreationDate = DateTime.Now };
            _unitOfWork.PenaltiesRepository.Add(penalty);
        }
        else
        {
            // The repository's Edit throws on an unknown code, so the code is checked first.
            _ = _unitOfWork.PenaltiesRepository.GetById(id.Value) ?? throw new CustomException(HRCommonRes.NotExistdata);
            penalty.EmployeePenaltyCode = id.Value;
            penalty.AuditNavigation = new AuditNavigation { ModifiedBy = LogData.ActionBy, ModificationDate = DateTime.Now };
            _unitOfWork.PenaltiesRepository.Edit(penalty);
        }
        var result = _unitOfWork.Commit();
        model.EmployeePenaltyCode = penalty.EmployeePenaltyCode;
        model.Serial = penalty.Serial;

        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncPenaltyWithPayRoll.SyncWithPayRoll(penalty, id == null);
        return result;
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var penalty = _unitOfWork.PenaltiesRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.PenaltiesRepository.Remove(penalty);
        var result = _unitOfWork.Commit();
        // Payroll finds the row by its Serial.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncPenaltyWithPayRoll.SyncDeletePenalty(penalty.Serial);
        return result;
    }

    public double GetNextSerial()
    {
        return NextSerial.Get<double>(_unitOfWork, "Penalties", "FLOAT");
    }

    /// <summary>
    /// The employee's penalties, newest first.
    /// </summary>
    public List<PenaltiesGridDto> GetPenaltiesByEmployeeCode(int employeeCode)
    {
        return _mapper.Map<List<PenaltiesGridDto>>(EmployeePenalties(employeeCode).ToList());
    }

    /// <summary>
    /// The employee's latest penalty from the list entry penaltyCode, or null when there is none.
    /// </summary>
    public PenaltyLevelResultDto GetEmployeePenaltyLevel(int employeeCode, int penaltyCode)
    {
        return _mapper.Map<PenaltyLevelResultDto>(EmployeePenalties(employeeCode).FirstOrDefault(p => p.PenaltyCode == penaltyCode));
    }

    /// <summary>
    /// The employee's latest penalty, or null when there is none.
    /// </summary>
    public EmployeePenaltyComprehensiveDto GetEmployeePenaltyComprehensiveData(int employeeCode)
    {
        return _mapper.Map<EmployeePenaltyComprehensiveDto>(EmployeePenalties(employeeCode).FirstOrDefault());
    }

    private IQueryable<Penalties> EmployeePenalties(int employeeCode)
    {
        return _unitOfWork.PenaltiesRepository.GetAllAsQueryable().Where(p => p.EmployeeCode == employeeCode).OrderByDescending(p => p.Date);
    }
}
