/*
 * Builds, searches, saves and deletes employee promotions. GetPromotion assembles one view model,
 * either from a stored promotion and its saved salary lines, or from an employee's current record
 * and salary for a new promotion, and picks Arabic or other names from the application
 * configuration. Save validates the date against the last closing and checks the record is
 * editable, maps the DTO, recomputes salary totals, gives new records a serial and commits inside
 * a transaction scope, then closes earlier open promotions. Remove and Save both push the change
 * to payroll after committing when sync is enabled, and both expect LogData to be set first.
 */
using AutoMapper;
using DAL.HR;
using DAL.HR.Entities;
using Dapper;
using Microsoft.EntityFrameworkCore;
using Models.HR.BasicData.HumanResource;
using Models.HR.Personal;
using Models.HR.Resource;
using SharedKernel.Global;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Resource;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Tafqit;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using BLL.HR._IAppServices;
using DALTATO.Exceptions;

namespace BLL.HR.AppServices.Personal;

/// <summary>
/// Promotion - Application Service
/// </summary>
public class PromotionAppService : HRCommonAppService, IPromotionAppService, ILogData
{
    #region Props

    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;
    
   	/// <summary>
   	/// Copied onto the unit of work at the start of Remove and Save, so their commits carry it.
   	/// </summary>
   	public LogData LogData { get; set; }

    #endregion

    #region Constructors

    public PromotionAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    #endregion


    /// <summary>
    /// The two public wrappers call this with one code positive and the other zero. Both
    /// salary-line sets are loaded before either branch is chosen.
    /// </summary>
    public PromotionSelectDto GetPromotion(int promotionCode, int employeeCode)
    {
        //SalaryDetail
        var _ResultSalaryDetails = _unitOfWork.EmployeeRepo.GetSalaryDetails(employeeCode);

        //SalaryDetailOlds
        var _ResultSalaryDetailOlds = _unitOfWork.PromotionRepository.GetSalaryDetailOlds(promotionCode);
        // With an employee code, the lines come from the employee's current salary details, and
        // NewAmount starts equal to Amount, so an unchanged form shows no increase. Otherwise the
        // promotion's stored old and new amounts are used. If both codes were positive, the lines
        // would come from the employee while the header fields come from the promotion.
        var salaryLines = employeeCode > 0
            ? _ResultSalaryDetails.Select(p => new SalaryDetailOldSaveDto
            {
                EmployeeCode = p.EmployeeCode,
                BandCode = p.BandCode,
                BandName = p.BandCodeNavigation != null
                    ? ApplicationContext.AppConfiguration!.IsArabic ? p.BandCodeNavigation.Arabic_Name : p.BandCodeNavigation.Name
                    : null,
                Amount = p.Amount,
                NewAmount = p.Amount,
                CurrencyCode = p.CurrencyCode,
                CurrencyAmount = p.CurrencyAmount
            }).ToList()
            : _ResultSalaryDetailOlds.Select(p => new SalaryDetailOldSaveDto
            {
                EmployeeCode = p.EmployeeCode,
                BandCode = p.BandCode,
                BandName = p.BandCodeNavigation != null
                    ? ApplicationContext.AppConfiguration!.IsArabic ? p.BandCodeNavigation.Arabic_Name : p.BandCodeNavigation.Name
                    : null,
                Amount = p.Amount,
                NewAmount = p.NewAmount,
                CurrencyCode = p.CurrencyCode,
                CurrencyAmount = p.CurrencyAmount,
                NewCurrencyAmount = p.NewCurrencyAmount
            }).ToList();

        //PromotionSelectDto
        var result = new PromotionSelectDto()
        {
            EmployeeCode = employeeCode,
            SalaryDetailOlds = salaryLines
        };

        // A promotion code takes precedence over an employee code. The query is no-tracking and
        // eagerly loads every related row whose name is read below.
        if(promotionCode > 0)
        {
            // The names below are read from the promotion's related rows, loaded with it.
            var _Result = _unitOfWork.PromotionRepository.FindBy(p => p.PromotionCode == promotionCode).AsNoTracking()
                .Include(p => p.EmployeeCodeNavigation.CurrencyCodeNavigation).Include(p => p.OldLocationCodeNavigation).Include(p => p.NewLocationCodeNavigation)
                .Include(p => p.OldSectionCodeNavigation).Include(p => p.NewSectionCodeNavigation).Include(p => p.OldPositionCodeNavigation).Include(p => p.NewPositionCodeNavigation)
                .Include(p => p.OldLevelCodeNavigation).Include(p => p.NewLevelCodeNavigation).Include(p => p.OldEmployeeGradeCodeNavigation).Include(p => p.NewEmployeeGradeCodeNavigation)
                .FirstOrDefault() ??
           throw new CustomException(HRCommonRes.NotExistdata);

            result.PromotionCode = _Result.PromotionCode;
            // EmployeeCode is overwritten with the stored promotion's employee, replacing the
            // argument set above.
            result.EmployeeCode = _Result.EmployeeCode;
            result.HiringDate = _Result.EmployeeCodeNavigation?.HiringDate;
            // Position is filled from the promotion's new position, not its old one.
            result.Position = _Result.NewPosition;
            result.PromotionReasonCode = _Result.PromotionReasonCode;
            result.PromotionDate = _Result.PromotionDate;
            result.PromotionDateHijri = _Result.PromotionDateHijri;
            result.Comment = _Result.Comment;
            result.IncreasesAmount = _Result.IncreasesAmount;
            result.OldSalary = _Result.OldSalary;
            result.NewSalary = _Result.NewSalary;
            result.OldLocation = _Result.OldLocation;
            result.OldSection = _Result.OldSection;
            result.OldPosition = _Result.OldPosition;
            result.OldLevel = _Result.OldLevel;
            result.OldEmployeeGradeCode = _Result.OldEmployeeGradeCode;
            result.NewLocation = _Result.NewLocation;
            result.NewSection = _Result.NewSection;
            result.NewPosition = _Result.NewPosition;
            result.NewLevel = _Result.NewLevel;
            result.NewEmployeeGradeCode = _Result.NewEmployeeGradeCode;
            result.CurrencyCode = _Result.CurrencyCode;

            //EmployeeName
            result.EmployeeName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.EmployeeCodeNavigation?.Arabic_Name
                : _Result.EmployeeCodeNavigation?.Name;
            result.PositionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.NewPositionCodeNavigation?.Arabic_Name
                : _Result.NewPositionCodeNavigation?.Name;

            result.OldLocationName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.OldLocationCodeNavigation?.Arabic_Name
                : _Result.OldLocationCodeNavigation?.Name;

            result.OldSectionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.OldSectionCodeNavigation?.Arabic_Name
                : _Result.OldSectionCodeNavigation?.Name;

            result.OldPositionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.OldPositionCodeNavigation?.Arabic_Name
                : _Result.OldPositionCodeNavigation?.Name;

            result.OldLevelName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.OldLevelCodeNavigation?.Arabic_Name
                : _Result.OldLevelCodeNavigation?.Name;

            result.OldEmployeeGradeName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.OldEmployeeGradeCodeNavigation?.Arabic_Name
                : _Result.OldEmployeeGradeCodeNavigation?.Name;

            result.NewLocationName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.NewLocationCodeNavigation?.Arabic_Name
                : _Result.NewLocationCodeNavigation?.Name;

            result.NewSectionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.NewSectionCodeNavigation?.Arabic_Name
                : _Result.NewSectionCodeNavigation?.Name;

            result.NewPositionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.NewPositionCodeNavigation?.Arabic_Name
                : _Result.NewPositionCodeNavigation?.Name;

            result.NewLevelName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.NewLevelCodeNavigation?.Arabic_Name
                : _Result.NewLevelCodeNavigation?.Name;

            result.NewEmployeeGradeName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.NewEmployeeGradeCodeNavigation?.Arabic_Name
                : _Result.NewEmployeeGradeCodeNavigation?.Name;

            // The currency name is read from the employee's currency, while CurrencyCode above
            // comes from the promotion row.
            result.CurrencyName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result?.EmployeeCodeNavigation?.CurrencyCodeNavigation?.Arabic_Name
                : _Result?.EmployeeCodeNavigation?.CurrencyCodeNavigation?.Name;
        }
        else if(employeeCode > 0)
        {
            // For a new promotion, the employee's current placement fills both the old and the new
            // fields, so the form starts with nothing changed until the user edits the new side.
            var _Result = _unitOfWork.EmployeeRepo.GetAllQueryable().Include(e => e.PositionCodeNavigation).Include(e => e.LocationCodeNavigation).Include(e => e.SectionCodeNavigation)
                .Include(e => e.LevelCodeNavigation).Include(e => e.EmployeeGradeCodeNavigation).Include(e => e.CurrencyCodeNavigation).FirstOrDefault(e => e.EmployeeCode == employeeCode)
          ?? throw new CustomException(HRCommonRes.NotExistdata);

            result.HiringDate = _Result.HiringDate;
            result.Position = _Result.PositionCode;

            //ritemwise
            result.OldSalary = salaryLines.Sum(p => p.NewAmount);

            //old
            result.OldLocation = _Result.LocationCode;
            result.OldSection = _Result.SectionCode;
            result.OldPosition = _Result.PositionCode;
            result.OldLevel = _Result.LevelCode;
            result.OldEmployeeGradeCode = _Result.EmployeeGradeCode;

            //new
            result.NewLocation = _Result.LocationCode;
            result.NewSection = _Result.SectionCode;
            result.NewPosition = _Result.PositionCode;
            result.NewLevel = _Result.LevelCode;
            result.NewEmployeeGradeCode = _Result.EmployeeGradeCode;

            result.CurrencyCode = _Result.CurrencyCode;
            //EmployeeName
            result.EmployeeName = ApplicationContext.AppConfiguration!.IsArabic ? _Result.Arabic_Name : _Result.Name;
            result.PositionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.PositionCodeNavigation?.Arabic_Name
                : _Result.PositionCodeNavigation?.Name;
            result.OldLocationName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.LocationCodeNavigation?.Arabic_Name
                : _Result.LocationCodeNavigation?.Name;
            result.OldSectionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.SectionCodeNavigation?.Arabic_Name
                : _Result.SectionCodeNavigation?.Name;
            result.OldPositionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.PositionCodeNavigation?.Arabic_Name
                : _Result.PositionCodeNavigation?.Name;
            result.OldLevelName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.LevelCodeNavigation?.Arabic_Name
                : _Result.LevelCodeNavigation?.Name;
            result.OldEmployeeGradeName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.EmployeeGradeCodeNavigation?.Arabic_Name
                : _Result.EmployeeGradeCodeNavigation?.Name;

            result.NewLocationName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.LocationCodeNavigation?.Arabic_Name
                : _Result.LocationCodeNavigation?.Name;
            result.NewSectionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.SectionCodeNavigation?.Arabic_Name
                : _Result.SectionCodeNavigation?.Name;
            result.NewPositionName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.PositionCodeNavigation?.Arabic_Name
                : _Result.PositionCodeNavigation?.Name;
            result.NewLevelName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.LevelCodeNavigation?.Arabic_Name
                : _Result.LevelCodeNavigation?.Name;
            result.NewEmployeeGradeName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result.EmployeeGradeCodeNavigation?.Arabic_Name
                : _Result.EmployeeGradeCodeNavigation?.Name;

            result.CurrencyName = ApplicationContext.AppConfiguration!.IsArabic
                ? _Result?.CurrencyCodeNavigation?.Arabic_Name
                : _Result?.CurrencyCodeNavigation?.Name;
        }
        else
        {
            // When neither code is positive, an empty DTO is returned and the salary lines loaded
            // above are dropped.
            return new PromotionSelectDto();
        }

        return result;
    }
    public PagingResult<PromotionSelectDto> SearchPromotions(DAL.HR.Model.SearchPromotionModel search)
    {
        var query = _unitOfWork.PromotionRepository.SearchPromotions(search);
        // The repository builds the filtered query, only the requested page is read, and the page
        // is then mapped to view DTOs.
        return _mapper.Map<PagingResult<PromotionSelectDto>>(query.ToPagingResult(search.PagingRequest));
    }
    public PromotionSelectDto GetPromotionForNew(int employeeCode)
    {
        // Passing zero as the promotion code selects the employee branch of GetPromotion.
        return GetPromotion(0, employeeCode);
    }
    public PromotionSelectDto GetPromotion(int promotionCode)
    {
        // Passing zero as the employee code selects the stored-promotion branch, with its lines
        // taken from the saved details.
        return GetPromotion(promotionCode, 0);
    }
    
     public int Remove(int id, int actionBy, DateTime actionDate)
    {
       _unitOfWork.LogData = LogData;

        var model = _unitOfWork.PromotionRepository.GetById(id) ??
            throw new CustomException(HRCommonRes.NotExistdata);
        // The audit fields are stamped on the loaded entity before removal, so the logged change
        // and the payroll sync both see who deleted it and when.
        model.Audit.ModifiedBy = actionBy;
        model.Audit.ModificationDate = actionDate;

        _unitOfWork.PromotionRepository.Remove(model);

        //Save
        var saveResult = _unitOfWork.Commit();
        
        // Sync With PayRoll
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
        {
            // The sync runs after the commit and outside any transaction, so a failure here cannot
            // undo the delete.
            SyncWithPayRoll.HR.SyncPromotion.SyncDelete(model);
        }

        return saveResult;
    }
    /// <summary>
    /// An id of 0 means add; any other id edits that promotion. countryCode is only passed through
    /// to the amount-to-words conversion.
    /// </summary>
    public int Save(PromotionSelectDto model, int id = 0, string? countryCode = null)
    {
       _unitOfWork.LogData = LogData;

        // Validation runs before any mapping or database write, so a rejected model changes
        // nothing. It also sets Closed and IsEditable on new DTOs, and these flow into the mapped
        // entity.
        ValidateBeforeSave(model);


        //Strat
        var entity = new Promotion();
        if(id == 0)
        {
            entity = _mapper.Map<Promotion>(model);
        }
        else
        {
            var OldItem = _unitOfWork.PromotionRepository.GetById(id);
            // Mapping onto the loaded entity keeps the stored values of any fields the DTO does
            // not map.
            entity = _mapper.Map(model, OldItem);

            // The modified-by and modification-date values are copied from the DTO's audit onto
            // the entity explicitly.
            entity.Audit.ModifiedBy = model.Audit.ModifiedBy;
            entity.Audit.ModificationDate = model.Audit.ModificationDate;
        }
        //Serial
        if (id == 0)
        {
            // The serial is read on its own connection before the transaction scope opens.
            entity.Serial = GetNextSerial();
        }
        //Save
        var saveResult = 0;
        // Recomputing totals, both commits and the closing of earlier open items share this scope.
        // If an exception skips Complete, the scope rolls them back together.
        using (var transactionScope = new TransactionScope(TransactionScopeOption.Required))
        {
            // Totals are recomputed from the salary lines after mapping, replacing any totals sent
            // by the client.
            UpdatePromotionSalary(entity, countryCode);

            //Strat
            if (id == 0)
            {
                _unitOfWork.PromotionRepository.Add(entity);
            }
            else
            {
                entity.PromotionCode = id;
                _unitOfWork.PromotionRepository.Edit(entity);
            }

            // The first commit stores the promotion before ValidateAfterAdd passes its
            // PromotionCode on to the repository.
            saveResult = _unitOfWork.Commit();

            //Close Group Of Defintion Crude
            if (id == 0)
            {
                ValidateAfterAdd(entity);
            }

            // The return value adds the row counts of both commits.
            saveResult += _unitOfWork.Commit();
            model.PromotionCode = entity.PromotionCode;

            // Complete is called only after both commits succeed.
            transactionScope.Complete();
        }

        // Sync With PayRoll
        if (ApplicationContext.ConnectionManager.SyncWithPayroll)
        {
            // The second argument is true for an add and false for an edit.
            SyncWithPayRoll.HR.SyncPromotion.SyncWithPayRoll(entity,id == 0);
        }

        return saveResult;
    }
    
         #region Promotion 

    /// <summary>
    /// Resets the four totals, then sums only the lines whose band is not flagged OutofTotal. A
    /// missing band, or a null band code looked up as 0, gives a null flag and is counted. For
    /// example, lines of 5000→5500 and 1000→1000 with the second band out of total give OldSalary
    /// 5000, NewSalary 5500 and IncreasesAmount 500.
    /// </summary>
    private void UpdatePromotionSalary(Promotion entity, string? countryCode)
    {
        entity.NewSalary = 0;
        entity.OldSalary = 0;
        entity.NewExSalary = 0;
        entity.OldExSalary = 0;

        foreach (var item in entity.SalaryDetailOlds)
        {
            var OutofTotal = _unitOfWork.BasisRepository.GetById(item.BandCode ?? 0)?.OutofTotal;
            if (OutofTotal != true)
            {
                entity.NewSalary += item.NewAmount;
                entity.OldSalary += item.Amount;

                // Foreign-currency amounts count toward the currency totals only when the line has
                // a positive currency code.
                if (item.CurrencyCode > 0)
                {
                    entity.NewExSalary += (item.NewCurrencyAmount ?? 0);
                    entity.OldExSalary += (item.CurrencyAmount ?? 0);
                }

                // Amount and NewAmount must have values here, because .Value throws on null.
                // Arguments 1 and 2 fill the Arabic and English spelled-out fields. Lines skipped
                // as out of total keep their spelled-out and currency fields unchanged.
                item.ArabicAmount = Tafqit.Convert((decimal)item.Amount!.Value, 1, countryCode);
                item.EnglishAmount = Tafqit.Convert((decimal)item.Amount!.Value, 2, countryCode);
                item.ArabicNewAmount = Tafqit.Convert((decimal)item.NewAmount!.Value, 1, countryCode);
                item.EnglishNewAmount = Tafqit.Convert((decimal)item.NewAmount!.Value, 2, countryCode);
                // Lines without a positive currency code have their currency amounts cleared to
                // null before saving.
                if (!(item.CurrencyCode > 0))
                {
                    item.CurrencyAmount = null;
                    item.NewCurrencyAmount = null;
                }
            }
        }

        entity.IncreasesAmount = entity.NewSalary - entity.OldSalary;
        // Missing currency totals count as 0, so the currency increase is never null.
        entity.IncreasesCurrencyAmount = (entity.NewExSalary ?? 0) - (entity.OldExSalary ?? 0);

        //Basic Salary
        var basic = entity.SalaryDetailOlds.FirstOrDefault(x => x.BandCode == 1);
        // The first line with band code 1 supplies the basic salary, with no OutofTotal check. If
        // no such line exists, the basic fields keep their mapped values.
        if (basic != null)
        {
            entity.NewBasicSalary = basic.NewAmount;
            entity.OldBasicSalary = basic.Amount;
            if (basic.CurrencyCode > 0)
            {
                entity.NewBasicCurrency = basic.NewCurrencyAmount;
                entity.OldBasicCurrency = basic.CurrencyAmount;
            }
            else
            {
                // Basic currency fields are cleared when the basic line has no positive currency
                // code, matching the clearing done on the line itself.
                entity.NewBasicCurrency = null;
                entity.OldBasicCurrency = null;
            }
 
        }
    }

    /// <summary>
    /// Casts Serial to float, takes the maximum and adds 1, with an empty table giving 1. For
    /// example, a maximum serial of 41 returns 42. The connection is chosen by configuration, not
    /// taken from the unit of work.
    /// </summary>
    public double GetNextSerial()
    {
        using (var connection = new SqlConnection(this.GetConectionByConfig()))
        {
            connection.Open();
            var query = $"SELECT ISNULL(MAX(CAST(Serial AS FLOAT)), 0) + 1 FROM Promotions;";
            return connection.QuerySingle<double>(query);
        }
    }
    private string GetConectionByConfig()
    {
        // The configuration value picks payroll or branch. A null value converts to false and
        // selects the branch connection, and a string that is not a boolean makes Convert throw.
        bool onPayroll = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("ReadTimeAttandancePayRoll"));
        if (onPayroll == false)
            return ApplicationContext.ConnectionManager!.BranchConnectionString!;
        else
            return ApplicationContext.ConnectionManager!.PayrollConnectionString!;
    }
    private void ValidateBeforeSave(PromotionSelectDto model)
    {
        var lastClosingDate = GetLastClosingDate();
        // A promotion dated on or before the last closing date is rejected, and a null date skips
        // this check. The message shows the closing date as dd/MM/yyyy.
        if (model.PromotionDate != null && model.PromotionDate <= lastClosingDate)
        {
            throw new CustomException(string.Format(ValidatorRes.PromotionDateMustBeAfterLastClosingDate, lastClosingDate?.ToString("dd/MM/yyyy")));
        }

        //PromotionReasonCode
        if (model.PromotionReasonCode == null)
        {
            throw new CustomException(ValidatorRes.PromotionReasonCodeRequired);
        }

        //Make sure of IsEditable
        if (model.PromotionCode != null)
        {
            var currentTransaction = _unitOfWork.PromotionRepository.GetById(model.PromotionCode ?? 0)
                ?? throw new CustomException(HRCommonRes.NotExistdata);

            if (currentTransaction.IsEditable != true)
            {
                throw new CustomException(CommonRes.DataNotEditable);
            }
        }
        else
        {
            // A new promotion starts open and editable; these values are set on the DTO so the
            // mapper copies them into the entity.
            model.Closed = false;
            model.IsEditable = true;
        }
    }
    private void ValidateAfterAdd(Promotion entity)
    {
       // Passes the new promotion's system type, its employee (null becomes 0), its code and its
       // creation audit to the repository call that closes earlier open promotions.
       _unitOfWork.PromotionRepository.ClosePreviousOpen(
           entity.SystemType, 
           entity.EmployeeCode ?? 0, 
           entity.PromotionCode, 
           entity.Audit.CreatedBy,
           entity.Audit.CreationDate
           );
    }

    #endregion

    #region Functions


    public bool CheckExistingOpenItem(int employeeCode, int systemType)
    {
        // True when the employee has at least one promotion of this system type whose Closed is
        // false; the query stops at the first match.
        var query = _unitOfWork.PromotionRepository.FindBy(p => p.Closed == false && p.SystemType == systemType && p.EmployeeCode == employeeCode);

        return query.Any();
    }

    #endregion


}
