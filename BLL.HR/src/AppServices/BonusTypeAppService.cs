/*
 * Serves bonus-type lookup records. Reads go through the unit of work's bonus type repository, and
 * AutoMapper turns the entities into grid or list DTOs. Remove and Save change the repository and
 * then call Commit, after first copying the caller's LogData onto the shared unit of work so that
 * audit data accompanies every commit. Serials are strings, and a new record must not reuse one.
 * GetNextSerial proposes the value after the highest numeric serial.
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

public class BonusTypeAppService : IBonusTypeAppService, ILogData
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    /// <summary>
    /// Remove and Save copy this onto the unit of work before changing data, so it should hold the
    /// current audit data whenever either is called.
    /// </summary>
    public LogData LogData { get; set; }

    public BonusTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public IList<BonusTypeGridDto> GetAll()
    {
        var res = _unitOfWork.BonusTypeRepository.GetAll();

        return _mapper.Map<List<BonusTypeGridDto>>(res);
    }

    public PagingResult<BonusTypeGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.BonusTypeRepository.GetAllQueryable();


        // The filter applies only when quick search is on and the text is not empty. A row matches
        // if either name contains the text or its serial equals the text exactly: "12" matches
        // serial "12" but not serial "112".
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch),
                                  p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.Name.Contains(search.SrchQuickSearch)
                                            || p.Serial == search.SrchQuickSearch
                                  ).AsQueryable();
        }



        // Paging is applied to the already filtered query, using the caller's PagingRequest.
        var agg = query.ToPagingResult(search.PagingRequest);
        return _mapper.Map<PagingResult<BonusTypeGridDto>>(agg);
    }

    public BonusTypeListDto GetById(int id)
    {
        var result = _unitOfWork.BonusTypeRepository.GetById(id);
        // An unknown id throws CustomException with the NotExistdata message rather than returning
        // null.
        if (result != null)
            return _mapper.Map<BonusTypeListDto>(result);

        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<BonusTypeListDto> GetList()
    {
        // Closed rows are left out, so selection lists offer only open bonus types.
        var bonusTypesquery = _unitOfWork.BonusTypeRepository.GetAllQueryable().Where(x => x.Closed == false);
        var bonusTypesResult = _mapper.Map<IList<BonusTypeListDto>>(bonusTypesquery);
        return bonusTypesResult;
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.BonusTypeRepository.GetById(id);
        if (entity is null)
            throw new CustomException(HRCommonRes.NotExistdata);


        _unitOfWork.BonusTypeRepository.Remove(entity);
        return _unitOfWork.Commit();
    }

    public int Save(BonusTypeDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var bonusType = _mapper.Map<BonusTypeDto, BonusType>(model);
        // Without an id this is an add, and the serial is compared against every stored row before
        // inserting. With an id the key is forced from the id, so the DTO's own code is ignored,
        // and the serial is not checked again.
        if (!id.HasValue)
        {
            if (_unitOfWork.BonusTypeRepository.GetAll().Any(p => p.Serial == model.Serial))
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));

            _unitOfWork.BonusTypeRepository.Add(bonusType);
        }
        else
        {
            bonusType.BonusTypeCode = id.GetValueOrDefault();
            _unitOfWork.BonusTypeRepository.Edit(id.GetValueOrDefault(), bonusType);
        }
        var hasAnyChanges = _unitOfWork.Commit();
        // The key is copied back after Commit, so after an add the caller's model carries the code
        // assigned on save.
        model.BonusTypeCode = bonusType.BonusTypeCode;
        return hasAnyChanges;
    }

    public string GetNextSerial()
    {
        // Non-numeric serials are skipped, and the result is the highest numeric serial plus one.
        // For serials "3", "7" and "A1" it returns "8"; with no numeric serials DefaultIfEmpty
        // supplies 0, so it returns "1".
        var rs = (_unitOfWork.BonusTypeRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty(0).Max() + 1).ToString();
        return rs;
    }
}
