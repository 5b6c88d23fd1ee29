/*
 * Serves employee grade records: it lists them all, pages them with an optional name search,
 * fetches one by code, builds a short list of open grades for pickers, and adds, edits or deletes
 * them. Every call goes through the injected unit of work's grade repository, and AutoMapper turns
 * entities into DTOs and DTOs back into entities. Remove and Save first copy the caller-set
 * LogData onto the unit of work and then commit, so LogData should be set before either is called.
 */
using AutoMapper;
using DAL.HR.Entities;
using Models.HR.BasicData.HumanResource;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Linq;
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.BasicData.HumanResource;
using DALTATO.Exceptions;
using DAL.HR;

namespace BLL.HR.AppServices.BasicData.HumanResource;

public class EmployeeGradeAppService : IEmployeeGradeAppService, ILogData
{
    #region Props

    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Set by the caller and copied onto the unit of work at the start of Remove and Save, so
        /// each commit carries it.
        /// </summary>
        public LogData LogData { get; set; }

    #endregion 

    #region Constructors

    public EmployeeGradeAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        #region Injecting Dependencies

        //Injecting Dependencies
        _unitOfWork = unitOfWork;
        _mapper = mapper;

        #endregion
    }
    #endregion

    #region Functions
    public IList<EmployeeGradeGridDto> GetAll()
    {
        var entities = _unitOfWork.EmployeeGradeRepository.GetAll();
        return _mapper.Map<List<EmployeeGradeGridDto>>(entities);
    }
    public PagingResult<EmployeeGradeGridDto> GetAllSearch(QuickSearchDto search)
    {
        var entities = _unitOfWork.EmployeeGradeRepository.GetAllQueryable();
        // The filter applies only when quick search is on and the text is non-empty; otherwise
        // every grade is paged. A row matches if the text is a substring of either name.
        if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            entities = entities.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p =>
                p.Arabic_Name.Contains(search.SrchQuickSearch) ||
                p.Name.Contains(search.SrchQuickSearch)
            ).AsQueryable();
        }
        // Paging runs on the query, so only the requested page is mapped to grid DTOs.
        var result = entities.ToPagingResult(search.PagingRequest);

        return _mapper.Map<PagingResult<EmployeeGradeGridDto>>(result);
    }
    public EmployeeGradeListDto GetById(int id)
    {
        var result = _unitOfWork.EmployeeGradeRepository.GetById(id);
        if (result != null)
            return _mapper.Map<EmployeeGradeListDto>(result);

        // A missing code throws instead of returning null.
        throw new CustomException(HRCommonRes.NotExistdata);
    }

    public IList<EmployeeGradeListDto> GetList()
    {
        // Only grades whose Closed is false are listed, and the code is prefixed to both names, so
        // code 3 with name "Senior" gives "3 - Senior".
        return _unitOfWork.EmployeeGradeRepository.GetAllQueryable().Where(x => x.Closed == false).Select(s => new EmployeeGradeListDto
        {
            EmployeeGradeCode = s.EmployeeGradeCode,
            Name = s.EmployeeGradeCode + " - " + s.Name,
            Arabic_Name = s.EmployeeGradeCode + " - " + s.Arabic_Name
        }).ToList();
    }

    public int Remove(int id)
    {
        _unitOfWork.LogData = LogData;

        var model = _unitOfWork.EmployeeGradeRepository.GetById(id) ??
            throw new CustomException(HRCommonRes.NotExistdata);

        _unitOfWork.EmployeeGradeRepository.Remove(model);

        return _unitOfWork.Commit();
    }

    public int Save(EmployeeGradeDto model, int? id)
    {
        _unitOfWork.LogData = LogData;
        var item = _mapper.Map<EmployeeGrade>(model);

        //Strat
        if (!id.HasValue)
        {
            _unitOfWork.EmployeeGradeRepository.Add(item);
        }
        else
        {
            // On edit, the id argument overrides any code carried in the DTO.
            item.EmployeeGradeCode = id.Value;
            _unitOfWork.EmployeeGradeRepository.Edit(id.Value, item);
        }

        //Save
        var saveResult = _unitOfWork.Commit();
        // After the commit, the entity's code is copied back onto the caller's DTO, so after an
        // add the caller can read the code the entity then holds.
        model.EmployeeGradeCode = item.EmployeeGradeCode;

        return saveResult;
    }

    #endregion
}
