/*
 * Mirrors promotions into payroll, one transaction per sync. Each sync covers the promotion row,
 * the employee's salary band amounts, a snapshot of band values in Salary_DetailsOld, and the
 * employee's location, section, position, level and salaries. A save applies the promotion's New
 * values and the snapshot's NewAmount. A delete applies the Old values and the snapshot's Amount,
 * then removes the snapshot and the promotion row. Each sync runs on a background task, commits
 * before it sets the branch sync flag, and reports any exception to the error console.
 */
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using Dapper;
using System.Collections.Generic;
using DALTATO.Dapper;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;
using System;
using System.Linq;

namespace SyncWithPayRoll.HR
{
    public class SyncPromotion : SyncCommon
    {
        /// <summary>
        /// Connection strings are captured on the calling thread, and the method returns before any
        /// payroll work starts.
        /// </summary>
        public static void SyncWithPayRoll(DAL.HR.Entities.Promotion entity, bool isAdd)
        {
            var connectionString = ConnectionManager.BranchConnectionString;
            var payrollConn = ConnectionManager.PayrollConnectionString;
            Task.Run(() =>
            {
                try
                {
                    using (var db = new SqlConnection(payrollConn))
                    {
                        db.Open();
                        // All payroll writes below share this transaction. An exception before
                        // Commit leaves it uncommitted, and disposing it rolls everything back, so
                        // payroll never keeps half a promotion.
                        using (var transaction = db.BeginTransaction())
                        {
                            if (isAdd)
                            {
                                Add(entity, db, transaction, connectionString);
                            }
                            else
                            {
                                Update(entity, db, transaction, connectionString);

                                // On an update, the snapshot rows already stored for this employee
                                // and promotion serial are deleted first, so the re-insert below
                                // does not duplicate them. Code 0 is used when EmployeeCode has no
                                // value.
                                if (entity.SalaryDetailOlds != null && entity.SalaryDetailOlds.Count > 0)
                                {
                                    DeleteSalary_DetailsOld(entity.EmployeeCode ?? 0, entity.Serial, db, transaction);
                                }
                            }

                            if (entity.SalaryDetailOlds != null && entity.SalaryDetailOlds.Count > 0)
                            {
                                // Band amounts are set to each snapshot entry's NewAmount, and
                                // then the snapshot itself is stored. EmployeeCode.Value throws
                                // when there is no value, which rolls back every write made so
                                // far.
                                UpdateSalaryDetails(entity.EmployeeCode.Value, entity.SalaryDetailOlds.ToList(), db, transaction);
                                AddSalary_DetailOld(entity.SalaryDetailOlds.ToList(), db, transaction);
                            }

                            // The Employees row gets the promotion's New values, dated with the
                            // modification date when present and the creation date otherwise.
                            UpdateEmployee(entity, entity.Audit.ModificationDate ?? entity.Audit.CreationDate, db, transaction, true);

                            transaction.Commit();

                            // Runs after the commit on the branch connection, outside the
                            // transaction. If it throws, the payroll changes stay and only the
                            // error is reported.
                            UpdateConfigParameter(connectionString);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ReportSyncError(ex);
                }
            });
        }

        public static void Add(DAL.HR.Entities.Promotion entity, SqlConnection db, SqlTransaction transaction, string connectionString)
        {
            // The user name is looked up on the branch connection, outside the payroll
            // transaction, and is null when no user has the code.
            var createdBy = GetUserNameById(connectionString, entity.Audit.CreatedBy);

            StringBuilder promotionSql = new StringBuilder();
            promotionSql.AppendLine("INSERT INTO Promotions (");
            promotionSql.AppendLine(" Serial, EmployeeCode, PromotionReasonCode, PromotionDate, PromotionDateHijri, Comment,");
            promotionSql.AppendLine(" OldSalary, NewSalary, OldGuest, OldSection, OldPosition, OldLevel, NewGuest, NewSection, NewPosition, NewLevel,");
            promotionSql.AppendLine(" Closed, OldLocation, NewLocation, OldBasicSalary, NewBasicSalary, PositingDate, PositingDateHijri,");
            promotionSql.AppendLine(" IncreasesAmount, FixedInsurance, OldExSalary, NewExSalary, CurrencyCode, IncreasesCurrencyAmount, OldBasicCurrency,");
            promotionSql.AppendLine(" NewBasicCurrency, SystemType, OldProjectCode, NewProjectCode, OldEmployeeGradeCode, NewEmployeeGradeCode, ChangeTypeCode,");
            promotionSql.AppendLine(" LocationApprovedProgressNumber, LocationApproved, DepartmentalProgressNumber, DepartmentalApproved, SalaryApproved, IndemnityAmount, VacationsAmount,");
            promotionSql.AppendLine(" MDT,RecordAddBy,RecordAddDate");
            promotionSql.AppendLine(")");
            promotionSql.AppendLine("VALUES (");
            promotionSql.AppendLine(" @Serial, @EmployeeCode, @PromotionReasonCode, @PromotionDate, @PromotionDateHijri, @Comment,");
            promotionSql.AppendLine(" @OldSalary, @NewSalary, @OldGuest, @OldSection, @OldPosition, @OldLevel, @NewGuest, @NewSection, @NewPosition, @NewLevel,");
            promotionSql.AppendLine(" @Closed,  @OldLocation, @NewLocation, @OldBasicSalary, @NewBasicSalary, @PositingDate, @PositingDateHijri,");
            promotionSql.AppendLine(" @IncreasesAmount, @Fixedinsurance, @OldExSalary, @NewExSalary, @CurrencyCode, @IncreasesCurrencyAmount, @OldBasicCurrency,");
            promotionSql.AppendLine(" @NewBasicCurrency, @SystemType, @OldProjectCode, @NewProjectCode, @OldEmployeeGradeCode, @NewEmployeeGradeCode, @ChangeTypeCode,");
            promotionSql.AppendLine(" @LocationApprovedProgressNumber, @LocationApproved, @DepartmentalProgressNumber, @DepartmentalApproved, @SalaryApproved, @IndemnityAmount, @VacationsAmount,");
            // MDT and RecordAddDate both take the database server's time.
            promotionSql.AppendLine(" GETDATE(),@RecordAddBy,GETDATE()");
            promotionSql.AppendLine(");");

            // Parameters are seeded from the entity's properties by name. RecordAddBy is added
            // separately because the entity carries the creator's code, not the name.
            var parameters = new DynamicParameters(entity);
            parameters.Add("RecordAddBy", createdBy);

            db.Execute(promotionSql.ToString(), parameters, transaction);
        }

        public static void Update(DAL.HR.Entities.Promotion entity, SqlConnection db, SqlTransaction transaction, string connectionString)
        {
            // When ModifiedBy has no value, code 0 is looked up instead.
            var modifiedBy = GetUserNameById(connectionString, entity.Audit.ModifiedBy ?? 0);

            StringBuilder promotionSql = new StringBuilder();
            promotionSql.AppendLine("UPDATE Promotions SET");
            promotionSql.AppendLine(" EmployeeCode = @EmployeeCode,PromotionReasonCode = @PromotionReasonCode,");
            promotionSql.AppendLine(" PromotionDate = @PromotionDate,PromotionDateHijri = @PromotionDateHijri,Comment = @Comment,");
            promotionSql.AppendLine(" OldSalary = @OldSalary,NewSalary = @NewSalary,OldGuest = @OldGuest,");
            promotionSql.AppendLine(" OldSection = @OldSection,OldPosition = @OldPosition,OldLevel = @OldLevel,");
            promotionSql.AppendLine(" NewGuest = @NewGuest,NewSection = @NewSection,NewPosition = @NewPosition,");
            promotionSql.AppendLine(" NewLevel = @NewLevel,Closed = @Closed,");
            promotionSql.AppendLine(" OldLocation = @OldLocation,NewLocation = @NewLocation,OldBasicSalary = @OldBasicSalary,");
            promotionSql.AppendLine(" NewBasicSalary = @NewBasicSalary,PositingDate = @PositingDate,PositingDateHijri = @PositingDateHijri,");
            promotionSql.AppendLine(" IncreasesAmount = @IncreasesAmount,FixedInsurance = @Fixedinsurance,");
            promotionSql.AppendLine(" OldExSalary = @OldExSalary,NewExSalary = @NewExSalary,CurrencyCode = @CurrencyCode,");
            promotionSql.AppendLine(" IncreasesCurrencyAmount = @IncreasesCurrencyAmount,OldBasicCurrency = @OldBasicCurrency,");
            promotionSql.AppendLine(" NewBasicCurrency = @NewBasicCurrency,SystemType = @SystemType,OldProjectCode = @OldProjectCode,");
            promotionSql.AppendLine(" NewProjectCode = @NewProjectCode,OldEmployeeGradeCode = @OldEmployeeGradeCode,");
            promotionSql.AppendLine(" NewEmployeeGradeCode = @NewEmployeeGradeCode,ChangeTypeCode = @ChangeTypeCode,");
            promotionSql.AppendLine(" LocationApprovedProgressNumber = @LocationApprovedProgressNumber,LocationApproved = @LocationApproved,");
            promotionSql.AppendLine(" DepartmentalProgressNumber = @DepartmentalProgressNumber,DepartmentalApproved = @DepartmentalApproved,");
            promotionSql.AppendLine(" SalaryApproved = @SalaryApproved,IndemnityAmount = @IndemnityAmount,VacationsAmount = @VacationsAmount,MDT = GETDATE(),");
            promotionSql.AppendLine(" RecordLastChangeBy=@RecordLastChangeBy,RecordChangeDate = GETDATE() ");
            // Only the row with the promotion's Serial is changed. RecordAddBy and RecordAddDate
            // keep the values written at insert.
            promotionSql.AppendLine("WHERE Serial = @Serial;");

            var parameters = new DynamicParameters(entity);
            parameters.Add("RecordLastChangeBy", modifiedBy);

            db.Execute(promotionSql.ToString(), parameters, transaction);
        }

        public static void AddSalary_DetailOld(List<SalaryDetailOld> entities, SqlConnection db, SqlTransaction transaction)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("INSERT INTO Salary_DetailsOld (");
            sql.AppendLine("  EmployeeCode, BandCode,");
            sql.AppendLine(" Amount, LinkSerial, NewAmount,");
            sql.AppendLine(" CurrencyCode, CurrencyAmount, NewCurrencyAmount,");
            sql.AppendLine(" EnglishAmount, ArabicAmount, EnglishNewAmount,");
            sql.AppendLine(" ArabicNewAmount, MDT");
            sql.AppendLine(")");
            sql.AppendLine("VALUES (");
            sql.AppendLine("  @EmployeeCode, @BandCode,");
            sql.AppendLine(" @Amount, @LinkSerial, @NewAmount,");
            sql.AppendLine(" @CurrencyCode, @CurrencyAmount, @NewCurrencyAmount,");
            sql.AppendLine(" @EnglishAmount, @ArabicAmount, @EnglishNewAmount,");
            sql.AppendLine(" @ArabicNewAmount, GETDATE()");
            sql.AppendLine(");");
            // Given a list, Dapper runs the insert once per element with that element's
            // properties, so an empty list runs nothing. Each row gets the server's time in MDT.
            db.Execute(sql.ToString(), entities, transaction);
        }

        public static void DeleteSalary_DetailsOld(int employeeCode, double linkSerial, SqlConnection db, SqlTransaction transaction)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" DELETE FROM Salary_DetailsOld ");
            // A snapshot row belongs to a promotion through LinkSerial, which holds the
            // promotion's Serial, together with the employee code.
            sql.AppendLine(" WHERE EmployeeCode = @EmployeeCode AND LinkSerial=@LinkSerial;");
            db.Execute(sql.ToString(), new { EmployeeCode = employeeCode, LinkSerial = linkSerial }, transaction);
        }

        public static void UpdateEmployee(Promotion entity, DateTime? date, SqlConnection db, SqlTransaction transaction, bool isNew = true)
        {
            // isNew true takes the New values, as a save does. False takes the Old values, which
            // the delete path uses to put the employee back as before the promotion.
            var _location = isNew ? entity.NewLocation : entity.OldLocation;
            var _section = isNew ? entity.NewSection : entity.OldSection;
            var _position = isNew ? entity.NewPosition : entity.OldPosition;
            var _level = isNew ? entity.NewLevel : entity.OldLevel;
            var _basicSalary = isNew ? entity.NewBasicSalary : entity.OldBasicSalary;
            var _totalSalary = isNew ? entity.NewSalary : entity.OldSalary;

            StringBuilder updateSql = new StringBuilder();
            updateSql.AppendLine("UPDATE Employees SET");
            updateSql.AppendLine(" LocationCode = @LocationCode, SectionCode = @SectionCode, PositionCode = @PositionCode, ");
            // MDT takes the passed audit date rather than the server's time, unlike the other
            // statements in this class.
            updateSql.AppendLine(" LevelCode = @LevelCode, BasicSalary = @BasicSalary, TotalSalary = @TotalSalary, MDT = @ModificationDate");
            updateSql.AppendLine("WHERE EmployeeCode = @EmployeeCode;");

            db.Execute(updateSql.ToString(),
            new
            {
                EmployeeCode = entity.EmployeeCode,
                LocationCode = _location,
                SectionCode = _section,
                PositionCode = _position,
                LevelCode = _level,
                BasicSalary = _basicSalary,
                TotalSalary = _totalSalary,
                ModificationDate = date
            },
            transaction
            );
        }

        /// <summary>
        /// Rewrites the employee's current band amounts from a snapshot list. isFromDelete chooses
        /// the snapshot's old Amount instead of its NewAmount.
        /// </summary>
        public static void UpdateSalaryDetails(int employeeCode, List<SalaryDetailOld> oldDetails, SqlConnection db, SqlTransaction transaction, bool isFromDelete = false)
        {

            StringBuilder sql = new StringBuilder();
            var parameters = new DynamicParameters();
            parameters.Add("EmployeeCode", employeeCode);
            int index = 0;

            // The employee's current bands are read inside the transaction, so rows written
            // earlier in it are visible here.
            foreach (var detail in db.Query<SalaryDetail>("SELECT * FROM Salary_Details WHERE EmployeeCode = @EmployeeCode", new { EmployeeCode = employeeCode }, transaction).ToList())
            {
                // For each current band, the first snapshot entry with the same BandCode supplies
                // the amount. A band with no amount picked is left unchanged.
                var amount = oldDetails.Where(s => s.BandCode == detail.BandCode).Select(s => isFromDelete ? s.Amount : s.NewAmount).FirstOrDefault();
                if (amount != null)
                {
                    sql.AppendLine(" UPDATE Salary_Details ");
                    // Each statement gets indexed parameter names, so all of them share one
                    // parameter set and run in a single call. For example, with bands 10 and 20
                    // matched and band 30 not, index runs 0 then 1, the batch holds two UPDATEs
                    // bound to Amount0/BandCode0 and Amount1/BandCode1, and band 30 is not
                    // touched.
                    sql.AppendLine($" SET Amount = @Amount{index} ");
                    sql.AppendLine(" WHERE EmployeeCode = @EmployeeCode");
                    sql.AppendLine($" AND BandCode = @BandCode{index};");
                    parameters.Add($"Amount{index}", amount);
                    parameters.Add($"BandCode{index}", detail.BandCode);
                    index++;
                }
            }

            // No band of the employee matched the snapshot: there is nothing to run.
            if (sql.Length > 0)
                db.Execute(sql.ToString(), parameters, transaction);
        }


        /// <summary>
        /// Undoes a promotion in payroll. This overload takes the promotion entity rather than a
        /// query string, and every step runs in one transaction on a background task.
        /// </summary>
        public static void SyncDelete(DAL.HR.Entities.Promotion entity)
        {
            var connectionString = ConnectionManager.BranchConnectionString;
            var payrollConn = ConnectionManager.PayrollConnectionString;
            Task.Run(() =>
            {
                try
                {
                    using (var db = new SqlConnection(payrollConn))
                    {
                        db.Open();
                        using (var transaction = db.BeginTransaction())
                        {
                            // The employee goes back to the promotion's Old values first.
                            UpdateEmployee(entity, entity.Audit.ModificationDate ?? entity.Audit.CreationDate, db, transaction, false);

                            if (entity.SalaryDetailOlds != null && entity.SalaryDetailOlds.Count > 0)
                            {
                                // true restores each band to the snapshot's old Amount. The
                                // snapshot rows are then removed, since nothing later in the
                                // delete reads them.
                                UpdateSalaryDetails(entity.EmployeeCode.Value, entity.SalaryDetailOlds.ToList(), db, transaction, true);
                                DeleteSalary_DetailsOld(entity.EmployeeCode.GetValueOrDefault(), entity.Serial, db, transaction);
                            }

                            // The promotion row is deleted last, once the employee and band data
                            // tied to it have been restored.
                            db.Execute("Delete FROM Promotions WHERE Serial = @Serial", new { entity.Serial }, transaction);

                            transaction.Commit();
                            UpdateConfigParameter(connectionString);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ReportSyncError(ex);
                }
            });
        }
    }
}
