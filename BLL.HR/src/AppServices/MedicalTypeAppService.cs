/*
 * Keeps the list of medical types through the unit of work and AutoMapper: a full list, a paged
 * quick search, a single entry, a pick list, save and delete. Writes copy the caller-set LogData
 * onto the unit of work before staging, then commit once and return Commit's result.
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

public class MedicalTypeAppService : IMedicalTypeAppService, ILogData
{
    #region Fields

    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    #endregion

    #region Props

    public LogData LogData { get; set; }

    #endregion

    #region Ctor

    public MedicalTypeAppService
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

    /// <summary>
    /// Returns full MedicalTypeDto objects rather than the grid DTOs the paged search gives.
    /// </summary>
    public IList<MedicalTypeDto> GetAll()
    {
        var result = _unitOfWork.MedicalTypeRepository.GetAll();
        return _mapper.Map<List<MedicalTypeDto>>(result);
    }

    public PagingResult<MedicalTypeGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.MedicalTypeRepository.GetAllQueryable();

        // Only a quick search with non-empty text narrows the rows, by substring on Arabic_Name or
        // Name. The result is then cut to the page in PagingRequest and mapped to grid DTOs.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                   p.Arabic_Name.Contains(search.SrchQuickSearch)
                                   || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
        }


        var pagedResult = query.ToPagingResult(search.PagingRequest);

        var result = _mapper.Map<PagingResult<MedicalTypeGridDto>>(pagedResult);
        return result;
    }

    /// <summary>
    /// Throws CustomException with the not-exist message when no row has this key, so callers never
    /// get null.
    /// </summary>
    public MedicalTypeDto GetById(int id)
    {
        var entityItem = _unitOfWork.MedicalTypeRepository.GetById(id);
        if (entityItem != null)
        {
            var result = _mapper.Map<MedicalTypeDto>(entityItem);
            return result;
        }
        throw new CustomException(HRCommonRes.NotExistdata);
    }

    /// <summary>
    /// There is no Closed filter here: every medical type is mapped into the pick list.
    /// </summary>
    public IList<MedicalTypeListDto> GetList()
    {
        var query = _unitOfWork.MedicalTypeRepository.GetAllQueryable();
        return _mapper.Map<IList<MedicalTypeListDto>>(query);
    }

    #endregion

    #region Modifications

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;

        var entityItem = _unitOfWork.MedicalTypeRepository.GetById(id);
        if (entityItem == null)
            throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.MedicalTypeRepository.Remove(entityItem);

        return _unitOfWork.Commit();
    }

    /// <summary>
    /// A null id adds a new row; otherwise the mapped entity's key is set to id and the row is
    /// edited. After Commit the entity's key is copied back to model, giving the caller the key of
    /// the saved row.
    /// </summary>
    public int Save(MedicalTypeDto model, int? id)
    {
        _unitOfWork.LogData = LogData;

        var entityItem = _mapper.Map<MedicalType>(model);

        if (id == null)
        {
            _unitOfWork.MedicalTypeRepository.Add(entityItem);
        }
        else
        {
            entityItem.MedicalTypeCode = id.Value;
            _unitOfWork.MedicalTypeRepository.Edit(id.Value, entityItem);
        }
        var result = _unitOfWork.Commit();

        model.MedicalTypeCode = entityItem.MedicalTypeCode;
        return result;
    }
    #endregion

}
