/*
 * Serves investigation-related type entries as DTOs and writes changes back through the unit of
 * work. Reads go through the repository and AutoMapper: a full list, a searchable page, a single
 * entry by key, and a list of open entries. Remove and Save first copy the caller-set LogData onto
 * the unit of work, then stage the change, call Commit once and return its integer result. A
 * missing key raises a CustomException with the not-exist message.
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

public class InvestigationRelatedTypeAppService : IInvestigationRelatedTypeAppService, ILogData
{
    #region Fields

    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    #endregion

    #region Props

    /// <summary>
    /// Set by the caller before Remove or Save. Both copy it onto the unit of work before staging
    /// any change, so it is in place when Commit runs.
    /// </summary>
    public LogData LogData { get; set; }

    #endregion

    #region Ctor

    public InvestigationRelatedTypeAppService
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

    public IList<InvestigationRelatedTypeGridDto> GetAll()
    {
        var result = _unitOfWork.InvestigationRelatedTypesRepository.GetAll();
        return _mapper.Map<List<InvestigationRelatedTypeGridDto>>(result);
    }

    /// <summary>
    /// The text filter applies only when IsQuickSearch is true and the text is non-empty. It keeps
    /// rows whose Arabic_Name or Name contains the text; otherwise every row is paged. The page is
    /// cut by search.PagingRequest and then mapped to grid DTOs.
    /// </summary>
    public PagingResult<InvestigationRelatedTypeGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.InvestigationRelatedTypesRepository.GetAllQueryable();

        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                   p.Arabic_Name.Contains(search.SrchQuickSearch)
                                   || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
        }


        var pagedResult = query.ToPagingResult(search.PagingRequest);

        var result = _mapper.Map<PagingResult<InvestigationRelatedTypeGridDto>>(pagedResult);
        return result;
    }

    public InvestigationRelatedTypeDto GetById(int id)
    {
        var entityItem = _unitOfWork.InvestigationRelatedTypesRepository.GetById(id);
        if (entityItem != null)
        {
            var result = _mapper.Map<InvestigationRelatedTypeDto>(entityItem);
            return result;
        }
        throw new CustomException(HRCommonRes.NotExistdata);
    }

    /// <summary>
    /// Keeps only rows whose Closed is false, so closed types drop out of this list while GetAll
    /// still returns them.
    /// </summary>
    public IList<InvestigationRelatedTypeListDto> GetList()
    {
        var result = _unitOfWork.InvestigationRelatedTypesRepository.GetAllQueryable().Where(x => x.Closed == false);
        return _mapper.Map<IList<InvestigationRelatedTypeListDto>>(result);
    }

    #endregion

    #region Modifications

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;

        var entityItem = _unitOfWork.InvestigationRelatedTypesRepository.GetById(id);
        if (entityItem == null)
            throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.InvestigationRelatedTypesRepository.Remove(entityItem);

        return _unitOfWork.Commit();
    }

    public int Save(InvestigationRelatedTypeDto model, int? id)
    {
        _unitOfWork.LogData = LogData;

        // The DTO becomes a fresh entity. On edit its key is overwritten with id, so the model's
        // own code cannot send the update to another row.
        var entityItem = _mapper.Map<InvestigationRelatedTypes>(model);

        if (id == null)
        {
            _unitOfWork.InvestigationRelatedTypesRepository.Add(entityItem);
        }
        else
        {
            entityItem.InvestigationRelatedCode = id.Value;
            _unitOfWork.InvestigationRelatedTypesRepository.Edit(id.Value, entityItem);
        }
        var result = _unitOfWork.Commit();

        // Copies the entity's key back onto model after Commit, so the caller sees the key the
        // saved row carries.
        model.InvestigationRelatedCode = entityItem.InvestigationRelatedCode;
        return result;
    }
    #endregion

}
