/*
 * Records amounts kept from employees. A new record gets the next numeric Serial, which payroll
 * uses as the row key, so it is never changed afterwards. Writes commit and then mirror the record
 * into payroll when the sync setting is on.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Entities;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices;

/// <summary>
/// LogData must be set before Save or Remove; both copy it onto the unit of work before touching
/// the repository.
/// </summary>
public class KeepingAppService : IKeepingAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public KeepingAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public KeepingDto GetById(int id)
    {
        var keeping = _unitOfWork.KeepingRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<KeepingDto>(keeping);
    }

    public IList<KeepingGridDto> GetAll()
    {
        return _mapper.Map<List<KeepingGridDto>>(_unitOfWork.KeepingRepository.GetAll());
    }

    public PagingResult<KeepingGridDto> GetAllSearch(KeepingSearchDto search)
    {
        var query = _unitOfWork.KeepingRepository.GetAllQueryable();
        // Quick search wins over the employee filter, and its number matches are partial text
        // matches; for example, "4" matches Serial 14 and employee 40.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            query = query.Where(p => p.KeepingDeception.Contains(search.SrchQuickSearch) || p.EmployeeCode.ToString().Contains(search.SrchQuickSearch) || p.Serial.ToString().Contains(search.SrchQuickSearch));
        else
            query = query.WhereIf(search.SrchEmployeeCode != null, p => p.EmployeeCode == search.SrchEmployeeCode);
        return _mapper.Map<PagingResult<KeepingGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    public int Save(KeepingSaveDto model, int? id = null)
    {
        _unitOfWork.LogData = LogData;
        var keeping = _mapper.Map<Keeping>(model);
        if (id == null)
        {
            // Serial is read as max + 1 just before the add: a highest Serial of 41 gives 42, and
            // an empty table gives 1.
            keeping.Serial = GetNextSerial();
            // Only an add gets a creation stamp; an edit leaves Audit as mapped from the model.
            keeping.Audit = new Audit { CreatedBy = LogData.ActionBy, CreationDate = DateTime.Now };
            _unitOfWork.KeepingRepository.Add(keeping);
        }
        else
        {
            // On edit only the key is forced; Serial is whatever the model carries, since
            // GetNextSerial runs only on add.
            keeping.KeepingCode = id.Value;
            _unitOfWork.KeepingRepository.Edit(id.Value, keeping);
        }
        var result = _unitOfWork.Commit();
        model.KeepingCode = keeping.KeepingCode;
        // Both the code and the Serial go back to the caller through the model.
        model.Serial = keeping.Serial;

        // This sync call gets no connection strings or unit of work, unlike the health card and
        // leave sync calls; id == null picks add over update.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncKeepingWithPayRoll.SyncWithPayRoll(keeping, id == null);
        return result;
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        // The record is loaded before removal so its Serial is still available after the commit.
        var keeping = _unitOfWork.KeepingRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.KeepingRepository.Remove(keeping);
        var result = _unitOfWork.Commit();
        // Payroll finds the row by its Serial.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncKeepingWithPayRoll.SyncDeleteKeeping(keeping.Serial);
        return result;
    }

    public int GetNextSerial()
    {
        // Casting to int makes the maximum numeric; compared as text, "9" would outrank "10".
        return NextSerial.Get<int>(_unitOfWork, "Keeping", "int");
    }

    public List<KeepingGridDto> GetKeepingByEmployeeCode(int employeeCode)
    {
        // Returns every record of the employee, unordered, with the query run by ToList before
        // mapping.
        return _mapper.Map<List<KeepingGridDto>>(_unitOfWork.KeepingRepository.GetAllQueryable().Where(p => p.EmployeeCode == employeeCode).ToList());
    }
}
