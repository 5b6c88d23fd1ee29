/*
 * Keeps the list of keeping types: it reads entries as DTOs, pages quick searches, saves or
 * deletes entries through the unit of work, and suggests the next serial. Remove and Save copy the
 * caller-set LogData onto the unit of work before staging the change, then call Commit once and
 * return its result. Looking up a missing key throws a CustomException with the not-exist message.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.HR.AppServices;

public class KeepingTypeAppService : IKeepingTypeAppService, ILogData
{
    #region Fields

    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    #endregion

    #region Props

    public LogData LogData { get; set; }

    #endregion

    #region Ctor

    public KeepingTypeAppService
        (
        IUnitOfWork unitOfWork,
        IMapper mapper
        )
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }
    #endregion

    #region Select

    public IList<KeepingTypeGridDto> GetAll()
    {
        var result = _unitOfWork.KeepingTypeRepository.GetAll();
        return _mapper.Map<List<KeepingTypeGridDto>>(result);
    }

    public PagingResult<KeepingTypeGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.KeepingTypeRepository.GetAllQueryable();

        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            // The filter runs only for a quick search with non-empty text and matches Arabic_Name
            // or Name by substring. PagingRequest then picks the page.
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                   p.Arabic_Name.Contains(search.SrchQuickSearch)
                                   || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
        }


        var pagedResult = query.ToPagingResult(search.PagingRequest);

        var result = _mapper.Map<PagingResult<KeepingTypeGridDto>>(pagedResult);
        return result;
    }

    public KeepingTypeDto GetById(int id)
    {
        var entityItem = _unitOfWork.KeepingTypeRepository.GetById(id);
        if (entityItem != null)
        {
            var result = _mapper.Map<KeepingTypeDto>(entityItem);
            return result;
        }
        throw new CustomException(HRCommonRes.NotExistdata);
    }
    public IList<KeepingTypeListDto> GetList()
    {
        // Uses Closed != true, so every row not marked closed stays in the pick list.
        var result = _unitOfWork.KeepingTypeRepository.GetAllQueryable().Where(x => x.Closed != true);
        return _mapper.Map<IList<KeepingTypeListDto>>(result);
    }
    

    #endregion

    #region Modifications

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;

        var entityItem = _unitOfWork.KeepingTypeRepository.GetById(id);
        if (entityItem == null)
            throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.KeepingTypeRepository.Remove(entityItem);

        return _unitOfWork.Commit();
    }

    public int Save(KeepingTypeDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        
        var entityItem = _mapper.Map<KeepingType>(model);

        // A null id means a new entry. There is no duplicate-serial check here, unlike the
        // military and nationality services.
        if (id == null)
        {
            _unitOfWork.KeepingTypeRepository.Add(entityItem);
        }
        else
        {
            // On edit the key is overwritten with id, so the update targets the row the caller
            // named.
            entityItem.KeepingTypeCode = id.Value;
            _unitOfWork.KeepingTypeRepository.Edit(id.Value, entityItem);
        }
        var result = _unitOfWork.Commit();

        model.KeepingTypeCode = entityItem.KeepingTypeCode;
        return result;
    }

    /// <summary>
    /// Adds one to the largest Serial the repository reports and returns it as text; a maximum of
    /// 12 yields "13".
    /// </summary>
    public string GetNextSerial()
    {
        var maxSerial = _unitOfWork.KeepingTypeRepository.GetMaxSerialNumber(x => x.Serial);
        return (maxSerial + 1).ToString();  
    }

    #endregion
}
