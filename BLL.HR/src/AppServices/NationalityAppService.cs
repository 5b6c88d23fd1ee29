/*
 * Keeps the list of nationalities, keyed by a byte code. Reads map repository rows to DTOs, except
 * the pick list, which is built by hand so each label starts with the serial. Save refuses a new
 * entry whose Serial is already used, and GetNextSerial proposes one past the highest numeric
 * serial. Both writes copy the caller-set LogData onto the unit of work, stage the change and
 * return Commit's result.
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

public class NationalityAppService : INationalityAppService, ILogData
{
    #region Fields

    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    #endregion

    #region Props

    public LogData LogData { get; set; }

    #endregion

    #region Ctor

    public NationalityAppService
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

    public IList<NationalityGridDto> GetAll()
    {
        var result = _unitOfWork.NationalityRepository.GetAll();
        return _mapper.Map<List<NationalityGridDto>>(result);
    }

    public PagingResult<NationalityGridDto> GetAllSearch(QuickSearchDto search)
    {
        var query = _unitOfWork.NationalityRepository.GetAllQueryable();

        // Only a quick search with non-empty text narrows the rows, by substring on Arabic_Name or
        // Name, before PagingRequest picks the page.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                                   p.Arabic_Name.Contains(search.SrchQuickSearch)
                                   || p.Name.Contains(search.SrchQuickSearch)).AsQueryable();
        }


        var pagedResult = query.ToPagingResult(search.PagingRequest);

        var result = _mapper.Map<PagingResult<NationalityGridDto>>(pagedResult);
        return result;
    }

    /// <summary>
    /// Returns NationalityListDto, not the NationalityDto that Save takes. An unknown key throws
    /// CustomException with the not-exist message.
    /// </summary>
    public NationalityListDto GetById(byte id)
    {
        var entityItem = _unitOfWork.NationalityRepository.GetById(id);
        if (entityItem != null)
        {
            var result = _mapper.Map<NationalityListDto>(entityItem);
            return result;
        }
        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<NationalityListDto> GetList()
    {

        // Labels are built as serial, dash, name in both languages: Serial "12" and Name "X" give
        // "12 - X". The key is passed through unchanged.
        return _unitOfWork.NationalityRepository.GetAll()
                          .Select(s => new NationalityListDto
                          {
                              NationalityCode = s.NationalityCode,
                              Name = s.Serial + " - " + s.Name,
                              Arabic_Name = s.Serial + " - " + s.Arabic_Name,
                          }).ToList();
    }

    #endregion

    #region Modifications

    public int Remove(byte id)
    {
        _unitOfWork.LogData = LogData;

        var entityItem = _unitOfWork.NationalityRepository.GetById(id);
        if (entityItem == null)
            throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.NationalityRepository.Remove(entityItem);

        return _unitOfWork.Commit();
    }

    public int Save(NationalityDto model, byte? id)
    {
        _unitOfWork.LogData = LogData;

        var entityItem = _mapper.Map<Nationality>(model);

        if (id == null)
        {
            // Only inserts are checked, by exact string match on Serial. An edit may keep or
            // change its serial without this test.
            if (_unitOfWork.NationalityRepository.GetAll().Any(p => p.Serial == model.Serial))
            {
                throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
            }

            _unitOfWork.NationalityRepository.Add(entityItem);
        }
        else
        {
            // The key is forced to id, so the edit updates the row the caller named.
            entityItem.NationalityCode = id.Value;
            _unitOfWork.NationalityRepository.Edit(id.Value, entityItem);
        }
        var result = _unitOfWork.Commit();

        model.NationalityCode = entityItem.NationalityCode;
        return result;
    }


    public string GetNextSerial()
    {

        // Serials that do not parse as int are ignored. With none left, the maximum defaults to 0
        // and the suggestion is "1". Serials "4", "9" and "N1" give "10".
        var max = _unitOfWork.NationalityRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty(0).Max();
        return (max + 1).ToString();
    }
    #endregion

}
