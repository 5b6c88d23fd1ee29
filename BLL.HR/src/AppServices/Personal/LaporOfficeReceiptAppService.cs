/*
 * Keeps one work permit (labour office receipt, WorkCube) per employee, keyed by employee code.
 * Save adds the permit when the employee has none and edits it otherwise; writes commit and then
 * mirror the permit into payroll when the sync setting is on.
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
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices.Personal;

public class LaporOfficeReceiptAppService : ILaporOfficeReceiptAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    /// <summary>
    /// Set by the caller before Save or Delete, and both pass it to the unit of work. Saving a new
    /// permit also reads ActionBy from it.
    /// </summary>
    public LogData LogData { get; set; }

    public LaporOfficeReceiptAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public PagingResult<WorkCubeGridDto> GetAll(WorkCubeSearchDto search)
    {
        var query = _unitOfWork.LaporOfficeReceiptRepository.GetAllQueryable();
        // Quick search needs text, and it matches a fragment of the issue number, issue place or
        // employee code, so "12" finds employee 4120. With empty text it falls back to the
        // employee filter, which is skipped when no code is given.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            query = query.Where(p => p.CubeIssueNumber.Contains(search.SrchQuickSearch) || p.CubeIssuePlace.Contains(search.SrchQuickSearch) || p.EmployeeCode.ToString().Contains(search.SrchQuickSearch));
        else
            query = query.WhereIf(search.SrchEmployeeCode != null, p => p.EmployeeCode == search.SrchEmployeeCode);
        return _mapper.Map<PagingResult<WorkCubeGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    /// <summary>
    /// Save looks permits up by employee code, so the id here is an employee code.
    /// </summary>
    public WorkCubeDto GetById(int id)
    {
        var workCube = _unitOfWork.LaporOfficeReceiptRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<WorkCubeDto>(workCube);
    }

    public void Save(WorkCubeSaveDto dto)
    {
        _unitOfWork.LogData = LogData;
        var workCube = _mapper.Map<WorkCube>(dto);
        // Decided before Commit, because after Commit the row exists in both cases. The flag tells
        // the payroll sync whether the permit is new.
        var isAdd = _unitOfWork.LaporOfficeReceiptRepository.GetById(dto.EmployeeCode) == null;
        if (isAdd)
        {
            workCube.Audit = new Audit { CreatedBy = LogData.ActionBy, CreationDate = DateTime.Now };
            _unitOfWork.LaporOfficeReceiptRepository.Add(workCube);
        }
        else
        {
            _unitOfWork.LaporOfficeReceiptRepository.Edit(dto.EmployeeCode, workCube);
        }
        // The payroll mirror runs only after Commit returns, so a commit that throws mirrors
        // nothing.
        _unitOfWork.Commit();

        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncWorkCubeWithPayRoll.SyncWithPayRoll(workCube, isAdd);
    }

    public void Delete(int id)
    {
        _unitOfWork.LogData = LogData;
        // An unknown id throws before anything is removed. The loaded row supplies the employee
        // code for the payroll delete that follows Commit.
        var workCube = _unitOfWork.LaporOfficeReceiptRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.LaporOfficeReceiptRepository.Remove(workCube);
        _unitOfWork.Commit();
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncWorkCubeWithPayRoll.SyncDeleteWorkCube(workCube.EmployeeCode);
    }
}
