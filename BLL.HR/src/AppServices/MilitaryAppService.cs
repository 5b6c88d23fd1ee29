/*
 * Keeps the list of military service statuses, keyed by a byte code. Reads map repository rows to
 * DTOs, and both single lookups and the pick list use MilitaryListDto. Save rejects a new entry
 * whose Serial is already taken, and GetNextSerial proposes one past the highest numeric serial.
 * Writes copy the caller-set LogData to the unit of work first and return Commit's result.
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

public class MilitaryAppService : IMilitaryAppService, ILogData
{
    #region Fields

    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    #endregion

    #region Props

    public LogData LogData { get; set; }

    #endregion

    #region Ctor

    public MilitaryAppService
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

    public IList<MilitaryGridDto> GetAll()
    {
        var result = _unitOfWork.MilitaryRepository.GetAll();
        return _mapper.Map<List<MilitaryGridDto>>(result);
    }

    public PagingResult<MilitaryGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.MilitaryRepository.GetAllQueryable();

        // The text filter on Arabic_Name or Name applies only to a quick search with non-empty
        // text. Paging follows PagingRequest.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                   p.Arabic_Name.Contains(search.SrchQuickSearch)
                                   || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
        }


        var pagedResult = query.ToPagingResult(search.PagingRequest);

        var result = _mapper.Map<PagingResult<MilitaryGridDto>>(pagedResult);
        return result;
    }

    /// <summary>
    /// Maps to MilitaryListDto, not the MilitaryDto that Save accepts. A missing key throws
    /// CustomException.
    /// </summary>
    public MilitaryListDto GetById(byte id)
    {
        var entityItem = _unitOfWork.MilitaryRepository.GetById(id);
        if (entityItem != null)
        {
            var result = _mapper.Map<MilitaryListDto>(entityItem);
            return result;
        }
        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<MilitaryListDto> GetList()
    {
        var allItems = _unitOfWork.MilitaryRepository.GetAll();
        return _mapper.Map<IList<MilitaryListDto>>(allItems);
    }

    #endregion

    #region Modifications

    public int Remove(byte id)
    {
        _unitOfWork.LogData = LogData;

        var entityItem = _unitOfWork.MilitaryRepository.GetById(id);
        if (entityItem == null)
            throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.MilitaryRepository.Remove(entityItem);

        return _unitOfWork.Commit();
    }

    public int Save(MilitaryDto model, byte? id)
    {
        _unitOfWork.LogData = LogData;

        var entityItem = _mapper.Map<Military>(model);

        // The duplicate check runs only on insert and compares Serial strings exactly, so "7" and
        // "07" count as different. Edits skip it.
        if (id == null)
        {
            if (_unitOfWork.MilitaryRepository.GetAll().Any(p => p.Serial == model.Serial))
            {
                // The message takes the rejected serial as its format argument.
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel , model.Serial));
            }

            _unitOfWork.MilitaryRepository.Add(entityItem);
        }
        else
        {
            // On edit the key is overwritten with id, so the update hits the row the caller named.
            entityItem.MilitaryCode = id.Value;
            _unitOfWork.MilitaryRepository.Edit(id.Value, entityItem);
        }
        var result = _unitOfWork.Commit();

        model.MilitaryCode = entityItem.MilitaryCode;
        return result;
    }

    public string GetNextSerial()
    {
        // Non-numeric serials are skipped before parsing. DefaultIfEmpty(0) makes an empty or
        // all-text list give 0, so the first suggestion is "1". Serials "3", "7" and "A2" give 7,
        // returned as "8".
        var max = _unitOfWork.MilitaryRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty(0).Max();
        return (max + 1).ToString();
    }
    #endregion

}
