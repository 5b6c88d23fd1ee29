/*
 * Records changes of employees' marital status, and reads an employee's current status. The
 * shared HR lookups come from the HRCommonAppService base.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.Personal;
using DAL.HR;
using DAL.HR.Entities.Personal;
using Models.HR.Personal;
using Models.HR.Resource;
using SharedKernel.Global.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR.AppServices.Personal;

/// <summary>
/// Gets the shared HR lookups from HRCommonAppService, which receives the same unit of work and
/// mapper that this class keeps for its own queries and writes.
/// </summary>
public class ChangeMaritalStatusAppService : HRCommonAppService, IChangeMaritalStatusAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    /// <summary>
    /// Set by the caller before Save runs. Save passes it to the unit of work and reads ActionBy
    /// from it when stamping a new change, so adding a change with no LogData fails.
    /// </summary>
    public LogData LogData { get; set; }

    public ChangeMaritalStatusAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    /// <summary>
    /// A model without a code adds the change; otherwise that change is edited. Either way the
    /// change's status becomes the employee's, saved by the same Commit.
    /// </summary>
    public int Save(ChangeMaritalStatusSaveDto dto)
    {
        _unitOfWork.LogData = LogData;
        // The employee is looked up first, so an unknown code throws CustomException before any
        // change row is added or edited.
        var employee = _unitOfWork.EmployeeRepo.GetAllQueryable().FirstOrDefault(x => x.EmployeeCode == dto.EmployeeCode)
            ?? throw new CustomException(ValidatorRes.EmployeeNotFoundMsg);
        var change = _mapper.Map<ChangeMaritalStatus>(dto);
        // A code of 0 marks a new change, and only a new change gets a creation stamp. Any other
        // code edits the stored change with that code.
        if (dto.ChangeMaritalStatusCode == 0)
        {
            change.Audit = new Audit { CreatedBy = LogData.ActionBy, CreationDate = DateTime.Now };
            _unitOfWork.ChangeMaritalStatusRepository.Add(change);
        }
        else
        {
            _unitOfWork.ChangeMaritalStatusRepository.Edit(dto.ChangeMaritalStatusCode, change);
        }
        // The employee takes the status of whichever change is saved, even when an older change is
        // edited. Both writes go out in the single Commit below.
        employee.MaritalCode = change.MaritalCode;
        _unitOfWork.EmployeeRepo.UpdateEmployee(employee);
        var result = _unitOfWork.Commit();
        dto.ChangeMaritalStatusCode = change.ChangeMaritalStatusCode;
        return result;
    }

    public PagingResult<ChangeMaritalStatusGridDto> GetAll(ChangeMaritalStatusSearchDto search)
    {
        // Filters by employee only when SrchEmployeeCode has a value; otherwise it pages every
        // change. The paged entities become grid rows through the open generic PagingResult map.
        return _mapper.Map<PagingResult<ChangeMaritalStatusGridDto>>(_unitOfWork.ChangeMaritalStatusRepository.GetAllQueryable()
            .WhereIf(search.SrchEmployeeCode.HasValue, p => p.EmployeeCode == search.SrchEmployeeCode).ToPagingResult(search.PagingRequest));
    }

    public ChangeMaritalStatusDto GetById(int id)
    {
        var change = _unitOfWork.ChangeMaritalStatusRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<ChangeMaritalStatusDto>(change);
    }

    public int GetNextSerial()
    {
        // Returns the highest stored change code plus one, so a maximum of 17 gives 18. This call
        // reserves nothing.
        return _unitOfWork.ChangeMaritalStatusRepository.GetIntMaxSerialNumber(p => p.ChangeMaritalStatusCode) + 1;
    }

    public byte? GetEmployeeMaritalStatus(int employeeCode)
    {
        // Yields null when no employee has this code and also when the employee has no status,
        // because FirstOrDefault over a byte? projection returns null for an empty result.
        return _unitOfWork.EmployeeRepo.GetAllQueryable().Where(p => p.EmployeeCode == employeeCode).Select(p => p.MaritalCode).FirstOrDefault();
    }
}
