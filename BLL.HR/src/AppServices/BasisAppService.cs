/*
 * Serves the pay bands (Basis), keyed by the band code the user enters. Writes copy LogData onto
 * the unit of work, commit, and then mirror the band into payroll when the sync setting is on.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using SyncWithPayRoll.HR;

namespace BLL.HR.AppServices;

public class BasisAppService : IBasisAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public LogData LogData { get; set; }

    public BasisAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public BasisDto GetById(int id)
    {
        var basis = _unitOfWork.BasisRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        return _mapper.Map<BasisDto>(basis);
    }

    public IList<BasisGridDto> GetAll()
    {
        return _mapper.Map<List<BasisGridDto>>(_unitOfWork.BasisRepository.GetAll());
    }

    /// <summary>
    /// Quick text matches either name or the band code as text. Bands are not per employee, so
    /// SrchUserId filters nothing here.
    /// </summary>
    public PagingResult<BasisGridDto> GetAllSearch(BasisSearchDto search)
    {
        var query = _unitOfWork.BasisRepository.GetAllQueryable()
            .WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch) || p.BandCode.ToString().Contains(search.SrchQuickSearch));
        return _mapper.Map<PagingResult<BasisGridDto>>(query.ToPagingResult(search.PagingRequest));
    }

    /// <summary>
    /// A null id adds the band under the code in the model, refusing a code already used; otherwise
    /// the band with code id is edited.
    /// </summary>
    public int Save(BasisSaveDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var basis = _mapper.Map<Basis>(model);
        if (id == null)
        {
            if (_unitOfWork.BasisRepository.GetById(model.BandCode) != null)
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.BandCode));
            _unitOfWork.BasisRepository.Add(basis);
        }
        else
        {
            basis.BandCode = id.Value;
            _unitOfWork.BasisRepository.Edit(id.Value, basis);
        }
        var result = _unitOfWork.Commit();
        model.BandCode = basis.BandCode;

        // Payroll is written only after the HR commit.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncBasisWithPayRoll.SyncWithPayRoll(basis, id == null);
        return result;
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var basis = _unitOfWork.BasisRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
        _unitOfWork.BasisRepository.Remove(basis);
        var result = _unitOfWork.Commit();
        // The sync delete compares its argument with BandCode.
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
            SyncBasisWithPayRoll.SyncDeleteBasis(basis.BandCode);
        return result;
    }

    /// <summary>
    /// The band code after the highest one, 1 for an empty table.
    /// </summary>
    public int GetNextSerial()
    {
        return _unitOfWork.BasisRepository.GetIntMaxSerialNumber(p => p.BandCode) + 1;
    }

    /// <summary>
    /// Open bands only.
    /// </summary>
    public IList<BasisListDto> GetList()
    {
        return _mapper.Map<List<BasisListDto>>(_unitOfWork.BasisRepository.GetAllQueryable().Where(p => p.Closed != true).ToList());
    }

    /// <summary>
    /// Open bands that are not hidden, for the employee profile's salary lines.
    /// </summary>
    public IList<BasisListDto> GetListEmployeeProfile()
    {
        return _mapper.Map<List<BasisListDto>>(_unitOfWork.BasisRepository.GetAllQueryable().Where(p => p.Closed != true && p.Hide != true).ToList());
    }
}
