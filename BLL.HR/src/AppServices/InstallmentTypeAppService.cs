/*
 * Serves installment-type lookup records through the unit of work's installment type repository.
 * Reads map entities to grid, list or detail DTOs with AutoMapper. Writes store the caller's
 * LogData on the unit of work, change the repository and call Commit, and the Commit result is
 * returned to the caller. New records need an unused serial. GetNextSerial offers one past the
 * highest numeric serial, and CheckSerial lets a caller test a serial before saving.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.HR.AppServices;

public class InstallmentTypeAppService : IInstallmentTypeAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    /// <summary>
    /// Remove and Save move this onto the unit of work so the commit carries the caller's audit
    /// data.
    /// </summary>
    public LogData LogData { get; set; }

    public InstallmentTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<InstallmentTypeGridDto> GetAll()
    {
        var res = _unitOfWork.InstallmentTypeRepository.GetAll();

        return _mapper.Map<List<InstallmentTypeGridDto>>(res);
    }

    public PagingResult<InstallmentTypeGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.InstallmentTypeRepository.GetAllQueryable();


        // Filtering happens only when quick search is on and the text is not empty. A row is kept
        // if the text appears in Name or Arabic_Name, or equals the serial exactly.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                                  p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                            || p.Serial == search.SrchQuickSearch
                                  ).AsQueryable();
        }



        // Paging uses the caller's PagingRequest on the filtered query, and the result is mapped
        // to grid DTOs.
        var agg = query.ToPagingResult(search.PagingRequest);
        return _mapper.Map<PagingResult<InstallmentTypeGridDto>>(agg);
    }

    public InstallmentTypeDto GetById(int id)
    {
        // GetById returns the detail DTO, not the list DTO, and throws CustomException with
        // NotExistdata when nothing is found.
        var result = _unitOfWork.InstallmentTypeRepository.GetById(id);
        if (result != null)
            return _mapper.Map<InstallmentTypeDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<InstallmentTypeListDto> GetList()
    {
        // Rows marked Closed are excluded, so only installment types still in use are offered.
        var installmentTypesquery = _unitOfWork.InstallmentTypeRepository.GetAllQueryable().Where(x => x.Closed == false);
        var installmentTypesResult = _mapper.Map<IList<InstallmentTypeListDto>>(installmentTypesquery);
        return installmentTypesResult;
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.InstallmentTypeRepository.GetById(id);
        if (entity is null)
            throw new CustomException(HRCommonRes.NotExistdata);


        _unitOfWork.InstallmentTypeRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(InstallmentTypeDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var installmentType = _mapper.Map<InstallmentTypeDto, InstallmentType>(model);
        // Insert and edit are chosen by whether an id is given. An insert is refused when any
        // stored row already has the serial. An edit takes its key from the id and skips the
        // serial check.
        if (!id.HasValue)
        {
            if (_unitOfWork.InstallmentTypeRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.InstallmentTypeRepository.Add(installmentType);
        }
        else
        {
            installmentType.InstallmentTypeCode = id.GetValueOrDefault();
            _unitOfWork.InstallmentTypeRepository.Edit(id.GetValueOrDefault(), installmentType);
        }
        var hasAnyChanges = _unitOfWork.Commit();
        // Returning the key through the model lets the caller see the code generated for a new
        // row.
        model.InstallmentTypeCode = installmentType.InstallmentTypeCode;
        return hasAnyChanges;
    }

    public string GetNextSerial()
    {
        // Text serials are ignored and the largest numeric serial is incremented. For "10", "9"
        // and "B" the result is "11", because the comparison is numeric; with no numeric serials
        // it is "1".
        var rs = (_unitOfWork.InstallmentTypeRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty(0).Max() + 1).ToString();
        return rs;
    }


    /// <summary>
    /// This uses the same exact-match test that Save applies when adding, so true means an insert
    /// with this serial would be rejected.
    /// </summary>
    public bool CheckSerial(string serial) => _unitOfWork.InstallmentTypeRepository.GetAll().Any(p => p.Serial == serial);
}
