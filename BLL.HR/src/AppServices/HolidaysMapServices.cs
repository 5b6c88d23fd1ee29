/*
 * Lists, searches, fetches and saves public holiday records, each with a day date, the year it
 * falls in, and a religion link that search uses. Search has two modes: field filters on date and
 * year, or one free-text box matched against names, religion names, serial and year. Save derives
 * MyYear from DayDate before mapping, replacing whatever year the caller sent. Writes copy LogData
 * onto the unit of work and finish with one Commit.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using BLL.HR._IAppServices;
using DAL.HR;
using Models.HR;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.HR.AppServices
{
    public class HolidaysMapServices : IHolidaysMapsServices, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public LogData LogData { get; set; }

        public HolidaysMapServices(IUnitOfWork unitOfWork, IMapper mapper)
        {
            this._unitOfWork = unitOfWork;
            this._mapper = mapper;
        }

        public IList<HolidaysMapGridDto> GetAll()
        {
            var obj = _unitOfWork.HolidaysMapRepository.GetAll();
            // Unlike GetList, a null or empty result throws CustomException instead of returning
            // an empty list.
            if (obj == null || !obj.Any())
            {
                throw new CustomException(HRCommonRes.NotExistdata);
            }
            return _mapper.Map<List<HolidaysMapGridDto>>(obj);
        }

        public PagingResult<HolidaysMapGridDto> GetAllSearch(HRSearchDto search)
        {
            var query = _unitOfWork.HolidaysMapRepository.GetAllQueryable();
            // Without quick-search text, the date and year filters apply, each only when its value
            // is present. With text, only the text match applies.
            if (!search.IsQuickSearch || string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.SrchDayDate.HasValue, p => p.DayDate == search.SrchDayDate)
                                .WhereIf(search.MyYear.HasValue, p => p.MyYear == search.MyYear);
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = query.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch)
                || p.Serial.ToString() == search.SrchQuickSearch
                || p.MyYear.ToString() == search.SrchQuickSearch
                || p.Name.Contains(search.SrchQuickSearch)
                || p.ReligionNavigation.Name.Contains(search.SrchQuickSearch)
                || p.ReligionNavigation.Arabic_Name.Contains(search.SrchQuickSearch)).AsQueryable();
            }


            var obj = query.ToPagingResult(request: search.PagingRequest);


            return _mapper.Map<PagingResult<HolidaysMapGridDto>>(obj);
        }

        public HolidaysMapListDto GetById(long id)
        {
            var obj = _unitOfWork.HolidaysMapRepository.GetById(id);
            if (obj != null) { return _mapper.Map<HolidaysMapListDto>(obj); }
            else { throw new CustomException(HRCommonRes.NotExistdata); }
        }

        public IList<HolidaysMapListDto> GetList()
        {
            var obj = _unitOfWork.HolidaysMapRepository.GetAll();
            return _mapper.Map<IList<HolidaysMapListDto>>(obj);
        }

        public int Remove(long id)
        {
            _unitOfWork.LogData = LogData;
            var obj = _unitOfWork.HolidaysMapRepository.GetById(id);
            if (obj == null) { throw new CustomException(HRCommonRes.NotExistdata); }
            _unitOfWork.HolidaysMapRepository.Remove(obj);

            return _unitOfWork.Commit();

        }

        public int Save(HolidaysMapDto model, long? id)
        {  
            _unitOfWork.LogData = LogData;
            // Overwrites any MyYear from the caller with the year of DayDate. A null DayDate makes
            // .Value throw InvalidOperationException before anything is staged.
            model.MyYear = model.DayDate.Value.Year;
            var saveObj = _mapper.Map<HolidaysMapDto, DAL.HR.Entities.HolidaysMap>(model);
            if (id == null)
            {
                _unitOfWork.HolidaysMapRepository.Add(saveObj);
            }
            else
            {
                // On edit, the key Serial is taken from id.
                saveObj.Serial = id.GetValueOrDefault();
                _unitOfWork.HolidaysMapRepository.Edit(id.GetValueOrDefault(), saveObj);
            }
            var result = _unitOfWork.Commit();
            // The committed Serial is copied back onto the model for the caller.
            model.Serial = saveObj.Serial;
            return result;
        }
    }
}
