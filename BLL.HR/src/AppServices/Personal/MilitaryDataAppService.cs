/*
 * Keeps one military service record per employee, keyed by employee code. Save adds the record
 * when the employee has none and edits it otherwise; writes commit and then mirror the record
 * into payroll when the sync setting is on.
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
using SyncWithPayRoll.HR.Personal;

namespace BLL.HR.AppServices.Personal;

public class MilitaryDataAppService : IMilitaryDataAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    /// <summary>
    /// Save and Delete pass it to the unit of work. A new record's creation stamp takes ActionBy
    /// from it, so it must be set before adding.
    /// </summary>
    public LogData LogData { get; set; }

    public MilitaryDataAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public PagingResult<MilitaryDataGridDto> GetAll(MilitaryDataSearchDto search)
    {
        var query = _unitOfWork.MilitaryDataRepository.GetAllQueryable();
        // With quick search text, rows match on a fragment of the certification number, district
        // or employee code, so "7" finds employee 307. Without text, only SrchEmployeeCode
        // filters, and a null code pages all records.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            query = query.Where(p => p.CertificationNumber.Contains(search.SrchQuickSearch) || p.District.Contains(search.SrchQuickSearch) || p.EmployeeCode.ToString().Contains(search.SrchQuickSearch));
        else
            query = query.WhereIf(search.SrchEmployeeCode != null, p => p.EmployeeCode == search.SrchEmployeeCode);
        return _mapper.Map<PagingResult<MilitaryDataGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    /// <summary>
    /// The key is the employee code, the same one Save uses to tell an add from an edit.
    /// </summary>
    public MilitaryDataDto GetById(int id)
    {
        var militaryData = _unitOfWork.MilitaryDataRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<MilitaryDataDto>(militaryData);
    }

    public int Save(MilitaryDataSaveDto dto)
    {
        _unitOfWork.LogData = LogData;
        var militaryData = _mapper.Map<MilitaryData>(dto);
        // True when the employee has no record yet, as on a first save for employee 305. A second
        // save for 305 edits that same row.
        var isAdd = _unitOfWork.MilitaryDataRepository.GetById(dto.EmployeeCode) == null;
        if (isAdd)
        {
            militaryData.Audit = new Audit { CreatedBy = LogData.ActionBy, CreationDate = DateTime.Now };
            _unitOfWork.MilitaryDataRepository.Add(militaryData);
        }
        else
        {
            _unitOfWork.MilitaryDataRepository.Edit(dto.EmployeeCode, militaryData);
        }
        // Save returns Commit's result, and the sync below starts only after Commit has returned.
        var result = _unitOfWork.Commit();

        // isAdd must be right: the payroll update writes nothing when the row is missing.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncMilitaryDataWithPayRoll.SyncWithPayRoll(militaryData, isAdd);
        return result;
    }

    public int Delete(int id)
    {
        _unitOfWork.LogData = LogData;
        // A missing record throws CustomException, so nothing is removed or synced.
        var militaryData = _unitOfWork.MilitaryDataRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.MilitaryDataRepository.Remove(militaryData);
        var result = _unitOfWork.Commit();
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncMilitaryDataWithPayRoll.SyncDeleteMilitaryData(militaryData.EmployeeCode);
        // Returns Commit's result. When the sync setting is on, the payroll delete has already run
        // by this point.
        return result;
    }
}
