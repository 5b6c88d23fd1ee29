/*
 * Pushes a pay band from the HR side into the payroll database's Basis table. SyncWithPayRoll is
 * the entry point. It reads both connection strings, then on a thread-pool task chooses Add or
 * Update from the caller's flag. Only after that write returns does it call UpdateConfigParameter
 * against the branch database. Add and Update prepare their data the same way: Tax2020Code is
 * parsed from text to a nullable integer and bound explicitly over the entity's own property, name
 * fields are cut to column length in SQL, and MDT is stamped with the server's clock. Deletes skip
 * this path and pass a finished statement to SyncCommon.SyncDelete.
 */
using Dapper;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using System.Data.SqlClient;
using System;
using System.Data;
using System.Threading.Tasks;

namespace SyncWithPayRoll.HR;

/// <summary>
/// Inherits UpdateConfigParameter and SyncDelete from SyncCommon and holds no state of its own, so
/// every member is static and each write opens its own connection.
/// </summary>
public class SyncBasisWithPayRoll : SyncCommon
{
	/// <summary>
	/// The method returns as soon as the task is queued, so the caller never learns whether the
	/// payroll write happened. isAdd is used exactly as given, with no lookup of the payroll row
	/// first. An Add that the database rejects throws, and that exception is reported below. An
	/// Update for a BandCode that payroll lacks changes nothing.
	/// </summary>
	public static void SyncWithPayRoll(Basis entity, bool isAdd)
	{
		// Both strings are read on the calling thread into locals that the lambda captures, so the
		// task uses the connection strings current at call time even if it starts later.
		var connectionString = ConnectionManager.BranchConnectionString;
		var payrollConnectionString = ConnectionManager.PayrollConnectionString;

		Task.Run(() =>
		{
			// The catch wraps both the payroll write and UpdateConfigParameter. A throwing Add or
			// Update therefore skips UpdateConfigParameter, and any exception from either is
			// reported by ReportSyncError rather than reaching the caller.
			try
			{
				if (isAdd)
					Add(entity, payrollConnectionString);
				else
					Update(entity, payrollConnectionString);


				// Uses the branch connection, not payroll, and runs only after Add or Update
				// returned. An update that matched no BandCode still reaches this line, because
				// Execute reports zero rows instead of throwing.
				UpdateConfigParameter(connectionString);
			}
			catch (Exception ex)
			{
				ReportSyncError(ex);
			}
		});
	}
	/// <summary>
	/// The band code is interpolated straight into the statement text. Any background execution
	/// or error handling for the delete belongs to SyncCommon.SyncDelete, not to this method.
	/// </summary>
	public static void SyncDeleteBasis(int bandCode)
	{
		SyncCommon.SyncDelete($"Delete from  Basis where BandCode={bandCode}");
	}

	public static void Add(Basis entity, string payrollConnectionString)
	{
		// Tax2020Code is text on the entity but is sent as an integer. For example, "15" becomes
		// 15, while null, empty or non-numeric text such as "A1" becomes null and is stored as
		// NULL.
		int? tax2020code =
				int.TryParse(entity.Tax2020Code, out int parsedValue) ? parsedValue : (int?)null;

		// The column and value lists are paired by position, so a new column must be added at the
		// same place in both. LEFT trims Name and Arabic_Name to 40 characters and SName and
		// SArabicName to 10 on the server. A 55-character name is stored as its first 40; a
		// shorter one is unchanged. MDT takes GETDATE(), the database server's time rather than
		// the application's.
		string str = @"
          INSERT INTO Basis (
   BandCode, Name, Arabic_Name, Taxable,
   offset, ServReturn, Insurable, DayRate,
   TaxFree, TaxFreePer, Basic, Free12,
   Daily, Mandatory, Mandatory_E, Hide,
   AccountCode, CostCenter, OutofTotal, CollectIn,
   CollectInEx, Used, HideInRegister, CollectInWithReg,
   SortWithReg, TaxSheetCode, MonthlyAudit, OutOfJv,
   BelongTaxs, PaySlipBox, Factor, DeductInNoneWorkDaye,
   DayRateNumber, DayRate2, DayRate3, SPayrollSheet,
   DeductInSameBandinAbsentDays, BelongToAbsentDays, MainSalaresTypeCode, SCSpecialFactor,
   RegisterSheet1Code, OutofTotalInSalariesRegister, SCExtras, RegisterGross,
   OutofGrossUp, BonusSystemOnly, DayFromBand, DeductInOtherBandinAbsentDays,
   GrossUpasSpecialBand, OutofStandardNet, FixedTransactionPoll, ShowinBankletter,
   Closed, SeparateTaxableIfCalculatedByDays, SeparateResultToAnotherBand, AnotherBandCode,
   SCSpecialPayCode, DayRate1, AlarmIfAmountMoreThan, Group1,
   Group2, Group3, Group4, Group5,
   Group6, Group7, Group8, Group9,
   Group10, Group11, Group12, Group13,
   Group14, Group15, NoneWowkDaysBandCode, SName,
   SArabicName, Package, DayRateFactor1, DayRateFactor2,
   DayRateFactor3, DayRateFactor4, DayRateFactor5, DayRateFactor6,
   DayRateFactor7, DayRateFactor8, DayRateFactor9, DayRateFactor10,
   DayRateFactor11, DayRateFactor12, DayRateFactor13, DayRateFactor14,
   DayRateFactor15, ShowEmployeeCodeAtJV, TempValue, EffectInFixedTransactionPoll,
   WDName, DeductInSameBandinUnpaidDays, DeductInSameBandinSickDays, DeductInSameBandinPenaltyDays,
   DeductInSameBandinOtherDays, SameBandAbsent, SameBandUnpaid, SameBandSick,
   SameBandPenalty, SameBandOthers, NameInJv, 
   TemporaryAllowance, BeforeHireDaysPayCode, VirtualAmount,
   CentralCode, NotApplicableToBeforeHireDays, ShowEmployeeAccoutAsT4, JvAllocation,
   BelongToUpServiceChargeSalary, DeductInSameBandInVacation4Days, SameBandVacation4, DeductInSameBandInVacationWithSettlement,
   SameBandVacationWithSettlement, DayRateBasedOn30, ComprehensiveHealthInsurance, InsuranceBasicSalary,
   DeductInNoneWorkVacationDays, DayRateExceptInsurance, SubBand, SameBandSickAsFullDay,
   DeductInSameBandinSickDaysAsFullDay, Tax2020Code, TaxFixedPercent, JvCreateSaveVacationAccrualDataTakenDaysFromSalaries,
   AutomaticDuplicateOvertime, AutomaticDuplicateOvertimeBandCode, Tax2023Code, RepeatInCalculateBandCode,
   SeparateResultToAnotherPaycodeAccordToSC, SystemEffect,MandatoryCalculateType,MaximumCalculatedAmount,
   SystemPayCode,SystemTypeCode,InsideBasePayCodeOfRepeatCalculate,RepeatInCalculate,
   InsideMinimumIncome,NotApplicableToChange,TerminalAwardApplicable,ShowInConsolidatedScreen,
   DayRate4 ,DayRate5,DayRate6 ,DayRate7 ,DayRate8 ,DayRate9 ,
   DayRate10 ,DayRate11 ,DayRate12,DayRate13,DayRate14 ,DayRate15,
   OutOfFixedTransaction,TaxTotal2023Code, BankFileTypeCode,MDT
   ) 
   VALUES (
   @BandCode, LEFT(@Name, 40) , LEFT(@Arabic_Name, 40), @Taxable,
   @offset, @ServReturn, @Insurable, @DayRate,
   @TaxFree, @TaxFreePer, @Basic, @Free12,
   @Daily, @Mandatory, @Mandatory_E, @Hide,
   @AccountCode, @CostCenter, @OutofTotal, @CollectIn,
   @CollectInEx, @Used, @HideInRegister, @CollectInWithReg,
   @SortWithReg, @TaxSheetCode, @MonthlyAudit, @OutOfJv,
   @BelongTaxs, @PaySlipBox, @Factor, @DeductInNoneWorkDaye,
   @DayRateNumber, @DayRate2, @DayRate3, @SPayrollSheet,
   @DeductInSameBandinAbsentDays, @BelongToAbsentDays, @MainSalaresTypeCode, @SCSpecialFactor,
   @RegisterSheet1Code, @OutofTotalInSalariesRegister, @SCExtras, @RegisterGross,
   @OutofGrossUp, @BonusSystemOnly, @DayFromBand, @DeductInOtherBandinAbsentDays,
   @GrossUpasSpecialBand, @OutofStandardNet, @FixedTransactionPoll, @ShowinBankletter,
   @Closed, @SeparateTaxableIfCalculatedByDays, @SeparateResultToAnotherBand, @AnotherBandCode,
   @SCSpecialPayCode, @DayRate1, @AlarmIfAmountMoreThan, @Group1,
   @Group2, @Group3, @Group4, @Group5,
   @Group6, @Group7, @Group8, @Group9,
   @Group10, @Group11, @Group12, @Group13,
   @Group14, @Group15, @NoneWowkDaysBandCode,LEFT(@SName, 10)  ,
   LEFT(@SArabicName, 10), @Package, @DayRateFactor1, @DayRateFactor2,
   @DayRateFactor3, @DayRateFactor4, @DayRateFactor5, @DayRateFactor6,
   @DayRateFactor7, @DayRateFactor8, @DayRateFactor9, @DayRateFactor10,
   @DayRateFactor11, @DayRateFactor12, @DayRateFactor13, @DayRateFactor14,
   @DayRateFactor15, @ShowEmployeeCodeAtJV, @TempValue, @EffectInFixedTransactionPoll,
   @WDName, @DeductInSameBandinUnpaidDays, @DeductInSameBandinSickDays, @DeductInSameBandinPenaltyDays,
   @DeductInSameBandinOtherDays, @SameBandAbsent, @SameBandUnpaid, @SameBandSick,
   @SameBandPenalty, @SameBandOthers, @NameInJv, 
   @TemporaryAllowance, @BeforeHireDaysPayCode, @VirtualAmount,
   @CentralCode, @NotApplicableToBeforeHireDays, @ShowEmployeeAccoutAsT4, @JvAllocation,
   @BelongToUpServiceChargeSalary, @DeductInSameBandInVacation4Days, @SameBandVacation4, @DeductInSameBandInVacationWithSettlement,
   @SameBandVacationWithSettlement, @DayRateBasedOn30, @ComprehensiveHealthInsurance, @InsuranceBasicSalary,
   @DeductInNoneWorkVacationDays, @DayRateExceptInsurance, @SubBand, @SameBandSickAsFullDay,
   @DeductInSameBandinSickDaysAsFullDay,@Tax2020Code, @TaxFixedPercent, @JvCreateSaveVacationAccrualDataTakenDaysFromSalaries,
   @AutomaticDuplicateOvertime, @AutomaticDuplicateOvertimeBandCode, @Tax2023Code, @RepeatInCalculateBandCode,
   @SeparateResultToAnotherPaycodeAccordToSC, @SystemEffect,@MandatoryCalculateType,@MaximumCalculatedAmount,
   @SystemPayCode,@SystemTypeCode,@InsideBasePayCodeOfRepeatCalculate,@RepeatInCalculate,
   @InsideMinimumIncome,@NotApplicableToChange,@TerminalAwardApplicable,@ShowInConsolidatedScreen,
   @DayRate4 ,@DayRate5,@DayRate6 ,@DayRate7 ,@DayRate8 ,@DayRate9 ,
   @DayRate10 ,@DayRate11 ,@DayRate12,@DayRate13,@DayRate14 ,@DayRate15,
   @OutOfFixedTransaction,@TaxTotal2023Code, @BankFileTypeCode, GETDATE()
   );";

		using IDbConnection connection = new SqlConnection(payrollConnectionString);

		// The entity serves as the template, so each Basis property named in the statement becomes
		// a parameter with its current value.
		DynamicParameters parameters = new DynamicParameters(entity);
		// This explicit Tax2020Code replaces the template's string value with the parsed int?,
		// typed as Int32. The column therefore receives the number or NULL rather than the raw
		// text.
		parameters.Add("Tax2020Code", tax2020code, DbType.Int32);

		// Runs synchronously inside the task started by SyncWithPayRoll, and the affected-row
		// count is ignored. Only an exception here stops UpdateConfigParameter from running.
		connection.Execute(str, parameters);
	}

	/// <summary>
	/// Overwrites every listed column of the payroll row whose BandCode equals the entity's;
	/// BandCode itself is used only to find the row. If no row has that code, nothing changes and
	/// no error is raised.
	/// </summary>
	public static void Update(Basis entity, string payrollConnectionString)
	{
		// Uses the same conversion as Add: parseable text becomes its integer and anything else
		// becomes NULL. An update can therefore clear a previously stored Tax2020Code.
		int? tax2020code =
				int.TryParse(entity.Tax2020Code, out int parsedValue) ? parsedValue : (int?)null;

		// Names are trimmed to the same 40- and 10-character limits as the insert, so a value that
		// fits one statement fits the other. MDT is reset to the server's current time on every
		// update.
		string str = @"
     UPDATE Basis SET
   Name = LEFT(@Name, 40), Arabic_Name = LEFT(@Arabic_Name, 40), Taxable = @Taxable, offset = @offset,
   ServReturn = @ServReturn, Insurable = @Insurable, DayRate = @DayRate, TaxFree = @TaxFree,
   TaxFreePer = @TaxFreePer, Basic = @Basic, Free12 = @Free12, Daily = @Daily,
   Mandatory = @Mandatory, Mandatory_E = @Mandatory_E, Hide = @Hide, AccountCode = @AccountCode,
   CostCenter = @CostCenter, OutofTotal = @OutofTotal, CollectIn = @CollectIn, CollectInEx = @CollectInEx,
   Used = @Used, HideInRegister = @HideInRegister, CollectInWithReg = @CollectInWithReg, SortWithReg = @SortWithReg,
   TaxSheetCode = @TaxSheetCode, MonthlyAudit = @MonthlyAudit, OutOfJv = @OutOfJv, BelongTaxs = @BelongTaxs,
   PaySlipBox = @PaySlipBox, Factor = @Factor, DeductInNoneWorkDaye = @DeductInNoneWorkDaye, DayRateNumber = @DayRateNumber,
   DayRate2 = @DayRate2, DayRate3 = @DayRate3, SPayrollSheet = @SPayrollSheet, DeductInSameBandinAbsentDays = @DeductInSameBandinAbsentDays,
   BelongToAbsentDays = @BelongToAbsentDays, MainSalaresTypeCode = @MainSalaresTypeCode, SCSpecialFactor = @SCSpecialFactor, RegisterSheet1Code = @RegisterSheet1Code,
   OutofTotalInSalariesRegister = @OutofTotalInSalariesRegister, SCExtras = @SCExtras, RegisterGross = @RegisterGross, OutofGrossUp = @OutofGrossUp,
   BonusSystemOnly = @BonusSystemOnly, DayFromBand = @DayFromBand, DeductInOtherBandinAbsentDays = @DeductInOtherBandinAbsentDays, GrossUpasSpecialBand = @GrossUpasSpecialBand,
   OutofStandardNet = @OutofStandardNet, FixedTransactionPoll = @FixedTransactionPoll, ShowinBankletter = @ShowinBankletter, Closed = @Closed,
   SeparateTaxableIfCalculatedByDays = @SeparateTaxableIfCalculatedByDays, SeparateResultToAnotherBand = @SeparateResultToAnotherBand, AnotherBandCode = @AnotherBandCode, SCSpecialPayCode = @SCSpecialPayCode,
   DayRate4 = @DayRate4, DayRate5 = @DayRate5, DayRate6 = @DayRate6, DayRate7 = @DayRate7,
   DayRate8 = @DayRate8, DayRate9 = @DayRate9, DayRate10 = @DayRate10, DayRate11 = @DayRate11,
   DayRate12 = @DayRate12, DayRate13 = @DayRate13, DayRate14 = @DayRate14, DayRate15 = @DayRate15,
   ShowInConsolidatedScreen = @ShowInConsolidatedScreen, SeparateResultToAnotherPaycodeAccordToSC = @SeparateResultToAnotherPaycodeAccordToSC, OutOfFixedTransaction = @OutOfFixedTransaction, RepeatInCalculate = @RepeatInCalculate,
   InsideBasePayCodeOfRepeatCalculate = @InsideBasePayCodeOfRepeatCalculate, SystemEffect = @SystemEffect, InsideMinimumIncome = @InsideMinimumIncome, NotApplicableToChange = @NotApplicableToChange,
   SystemTypeCode = @SystemTypeCode, SystemPayCode = @SystemPayCode, MandatoryCalculateType = @MandatoryCalculateType, MaximumCalculatedAmount = @MaximumCalculatedAmount,
   TerminalAwardApplicable = @TerminalAwardApplicable, DayRate1 = @DayRate1, AlarmIfAmountMoreThan = @AlarmIfAmountMoreThan, Group1 = @Group1,
   Group2 = @Group2, Group3 = @Group3, Group4 = @Group4, Group5 = @Group5,
   Group6 = @Group6, Group7 = @Group7, Group8 = @Group8, Group9 = @Group9, Group10 = @Group10,
   Group11 = @Group11, Group12 = @Group12, Group13 = @Group13, Group14 = @Group14, Group15 = @Group15,
   NoneWowkDaysBandCode = @NoneWowkDaysBandCode, SName = LEFT(@SName, 10) , SArabicName = LEFT(@SArabicName, 10), Package = @Package,
   DayRateFactor1 = @DayRateFactor1, DayRateFactor2 = @DayRateFactor2, DayRateFactor3 = @DayRateFactor3, DayRateFactor4 = @DayRateFactor4,
   DayRateFactor5 = @DayRateFactor5, DayRateFactor6 = @DayRateFactor6, DayRateFactor7 = @DayRateFactor7, DayRateFactor8 = @DayRateFactor8,
   DayRateFactor9 = @DayRateFactor9, DayRateFactor10 = @DayRateFactor10, DayRateFactor11 = @DayRateFactor11, DayRateFactor12 = @DayRateFactor12,
   DayRateFactor13 = @DayRateFactor13, DayRateFactor14 = @DayRateFactor14, DayRateFactor15 = @DayRateFactor15, ShowEmployeeCodeAtJV = @ShowEmployeeCodeAtJV,
   TempValue = @TempValue, EffectInFixedTransactionPoll = @EffectInFixedTransactionPoll, WDName = @WDName, DeductInSameBandinUnpaidDays = @DeductInSameBandinUnpaidDays,
   DeductInSameBandinSickDays = @DeductInSameBandinSickDays, DeductInSameBandinPenaltyDays = @DeductInSameBandinPenaltyDays, DeductInSameBandinOtherDays = @DeductInSameBandinOtherDays, SameBandAbsent = @SameBandAbsent,
   SameBandUnpaid = @SameBandUnpaid, SameBandSick = @SameBandSick, SameBandPenalty = @SameBandPenalty, SameBandOthers = @SameBandOthers,
   NameInJv = @NameInJv, TemporaryAllowance = @TemporaryAllowance,
   BeforeHireDaysPayCode = @BeforeHireDaysPayCode, VirtualAmount = @VirtualAmount, CentralCode = @CentralCode, NotApplicableToBeforeHireDays = @NotApplicableToBeforeHireDays,
   ShowEmployeeAccoutAsT4 = @ShowEmployeeAccoutAsT4, JvAllocation = @JvAllocation, BelongToUpServiceChargeSalary = @BelongToUpServiceChargeSalary, DeductInSameBandInVacation4Days = @DeductInSameBandInVacation4Days,
   SameBandVacation4 = @SameBandVacation4, DeductInSameBandInVacationWithSettlement = @DeductInSameBandInVacationWithSettlement, SameBandVacationWithSettlement = @SameBandVacationWithSettlement, DayRateBasedOn30 = @DayRateBasedOn30,
   ComprehensiveHealthInsurance = @ComprehensiveHealthInsurance, InsuranceBasicSalary = @InsuranceBasicSalary, DeductInNoneWorkVacationDays = @DeductInNoneWorkVacationDays, DayRateExceptInsurance = @DayRateExceptInsurance,
   SubBand = @SubBand, SameBandSickAsFullDay = @SameBandSickAsFullDay, DeductInSameBandinSickDaysAsFullDay = @DeductInSameBandinSickDaysAsFullDay, Tax2020Code = @Tax2020Code,
   TaxFixedPercent = @TaxFixedPercent, JvCreateSaveVacationAccrualDataTakenDaysFromSalaries = @JvCreateSaveVacationAccrualDataTakenDaysFromSalaries, AutomaticDuplicateOvertime = @AutomaticDuplicateOvertime, AutomaticDuplicateOvertimeBandCode = @AutomaticDuplicateOvertimeBandCode,
   Tax2023Code = @Tax2023Code, RepeatInCalculateBandCode = @RepeatInCalculateBandCode, TaxTotal2023Code = @TaxTotal2023Code, BankFileTypeCode = @BankFileTypeCode,
   MDT=GETDATE()
WHERE BandCode = @BandCode;";

		using IDbConnection connection = new SqlConnection(payrollConnectionString);

		DynamicParameters parameters = new DynamicParameters(entity);
		// As in Add, the entity supplies all other parameters, and this explicit entry overrides
		// its string Tax2020Code.
		parameters.Add("Tax2020Code", tax2020code, DbType.Int32);

		// The affected-row count, which is 0 when BandCode is absent, is discarded.
		connection.Execute(str, parameters);
	}
}
