/*
 * Manages insurance type records: reads, a paged search, a list of open types for selection, add,
 * edit and remove, and the next numeric serial. Search runs in one of two modes: a quick text
 * match across six text columns, or, when quick search is off or the text is empty, optional
 * filters on nationality, local flag and calculation way. Save validates the percent-of-pool rule
 * before anything else. It then maps onto a new entity or onto the loaded one, rejects a duplicate
 * serial on insert, commits, and writes the key back to the model. Remove and Save hand LogData to
 * the unit of work before changing data.
 */
using DAL.HR;
using DAL.HR.Entities;
using Models.HR;
using Models.HR.Resource;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using BLL.HR._IAppServices;
using BLL.HR;
using BLL.HR._IAppServices.BasicData.HumanResource;

namespace BLL.HR.AppServices.BasicData.Payroll
{
    public class InsuranceTypeAppService : IInsuranceTypeAppService, ILogData
    {

        #region 0.0 Variables

        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        #endregion

        #region 0.1 MyRegion

        public InsuranceTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        #region 1.0 Get

        public IList<InsuranceTypeDto> GetAll()
        {
            var list = _unitOfWork.InsuranceTypeRepository.GetAll();
            return _mapper.Map<List<InsuranceTypeDto>>(list);
        }

        /// <summary>
        /// In the else branch each WhereIf skips its criterion when that value is null. For
        /// example, with only ShrInsuranceLocal set, rows are filtered on InsuranceLocal alone.
        /// With no criterion set, all rows are paged.
        /// </summary>
        public PagingResult<InsuranceTypeGridDto> GetAllSearch(InsuranceTypeAPiSearchDto search)
        {
            var query = _unitOfWork.InsuranceTypeRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                query = query.WhereIf(search.IsQuickSearch == true && !string.IsNullOrEmpty(search.SrchQuickSearch),
                    p =>
                        p.Arabic_Name.Contains(search.SrchQuickSearch!) ||
                        p.Name.Contains(search.SrchQuickSearch!) ||
                        p.Area.Contains(search.SrchQuickSearch!) ||
                        p.Office.Contains(search.SrchQuickSearch!) ||
                        p.CompanyName.Contains(search.SrchQuickSearch!) ||
                        p.Serial.Contains(search.SrchQuickSearch!)
                ).AsQueryable();
            else query = query.WhereIf(search.ShrMandatoryNationality != null, p => p.MandatoryNationality == search.ShrMandatoryNationality)
                .WhereIf(search.ShrInsuranceLocal != null, p => p.InsuranceLocal == search.ShrInsuranceLocal)
                .WhereIf(search.ShrSCCalculateWay != null, p => p.SCCalculateWay == search.ShrSCCalculateWay).AsQueryable();
            var data = query.ToPagingResult(search.PagingRequest);
            return _mapper.Map<PagingResult<InsuranceTypeGridDto>>(data);
        }

        public InsuranceTypeDto GetById(byte id)
        {
            var entityDto = _unitOfWork.InsuranceTypeRepository.GetById(id);
            if (entityDto != null)
                return _mapper.Map<InsuranceTypeDto>(entityDto);
            throw new CustomException(HRCommonRes.NotExistdata);
        }

        /// <summary>
        /// Keeps rows whose Closed is false or null, and prefixes both display names with the
        /// serial. For example, Serial "3" and Name "Basic" give "3 - Basic".
        /// </summary>
        public IList<InsuranceTypeListDto> GetList()
        {


            return _unitOfWork.InsuranceTypeRepository.GetAllQueryable().Where(x=>x.Closed!=true).Select(s => new InsuranceTypeListDto
                        {
                            InsuranceCode = s.InsuranceCode,
                            Name = s.Serial + " - " + s.Name,
                            Arabic_Name = s.Serial + " - " + s.Arabic_Name
                        }).ToList();
        }

        #endregion

        #region 3.0 Setter

        public int Remove(byte id)
        {
            _unitOfWork.LogData = this.LogData;
            var entity = _unitOfWork.InsuranceTypeRepository.GetById(id) ?? throw new CustomException(HRCommonRes.NotExistdata);
            _unitOfWork.InsuranceTypeRepository.Remove(entity);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// A null id means insert, and any value means edit of the record with that byte code.
        /// </summary>
        public int Save(InsuranceTypeDto model, byte? id)
        {
            _unitOfWork.LogData = this.LogData;
            // Runs first, so an invalid model throws before any mapping or repository work.
            ValidateBeforeSave(model);
            InsuranceType entityDto;
            if (id is null)
            {
                entityDto = _mapper.Map<InsuranceType>(model);
            }
            else
            {
                // On edit, the model is mapped onto the loaded entity, so fields the mapping
                // leaves alone keep their stored values. The audit modifier and date are then
                // copied explicitly.
                var entity = _unitOfWork.InsuranceTypeRepository.GetById(id ?? 0);
                entityDto = _mapper.Map(model, entity);
                entityDto.Audit.ModifiedBy = model.Audit.ModifiedBy;
                entityDto.Audit.ModificationDate = model.Audit.ModificationDate;
            }

            if (id is null)
            {
                // The duplicate check runs only on insert and compares serial strings exactly. For
                // example, an existing "5" and a new "5" throw with "5" in the message, while
                // edits are not checked.
                if (_unitOfWork.InsuranceTypeRepository.GetAll().Any(p => p.Serial == model.Serial))
                {
                    throw new CustomException(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, model.Serial));
                }
                _unitOfWork.InsuranceTypeRepository.Add(entityDto);
            }
            else
            {
                // Forces the entity key to the given id, so Edit works on that record whatever the
                // model held.
                entityDto.InsuranceCode = id ?? 0;
                _unitOfWork.InsuranceTypeRepository.Edit(id ?? 0, entityDto);
            }

            var res = this._unitOfWork.Commit();
            // Copies the key onto the caller's model after Commit.
            model.InsuranceCode = entityDto.InsuranceCode;
            return res;
        }

        /// <summary>
        /// PercentOfPool cannot be combined with either exemption field. For example, PercentOfPool
        /// 10 with MaximumExemption 500 throws, while without PercentOfPool any exemption values
        /// pass.
        /// </summary>
        private void ValidateBeforeSave(InsuranceTypeDto model)
        {
            if (model.PercentOfPool.HasValue)
            {
                if (model.ExemptionPercentage.HasValue || model.MaximumExemption.HasValue)
                {
                    throw new CustomException(ValidatorRes.InsuranceTypeBothPercentOfPoolExemptionNotValid);
                }
            }
        }
        #endregion

        /// <summary>
        /// Serials that do not parse as int are ignored, and the result is the largest numeric
        /// serial plus one, or "1" when none exist. For example, "2", "10" and "A7" give "11".
        /// </summary>
        public string GetNextSerial()
        {
            return (_unitOfWork.InsuranceTypeRepository.GetAll().Select(x => x.Serial).Where(s => int.TryParse(s, out _)).Select(s => int.Parse(s)).DefaultIfEmpty(0).Max() + 1).ToString();
        }
    }
}
