/*
 * Stages promotion records in an Entity Framework context and keeps the promoted employee's record
 * and salary bands in step with them. Add and Edit go through SetEmployee. It copies the
 * employee's current location, section, position, level, salaries and grade into the promotion's
 * Old fields and overwrites them with its New values; then a snapshot of every salary band the
 * employee holds is built. Remove and the first half of Edit run SetEmployee in reverse to restore
 * the Old values, so Edit must revert before it reapplies, and Remove needs the snapshot lines
 * loaded. None of these methods saves; changes stay staged in the shared context until it is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.HR.ApplicationContext;
using DAL.HR.IRepositories.Personal;
using DAL.HR.Entities;
using DAL.HR.Model;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods;
using SharedKernel.HR;

namespace DAL.HR.Repositories
{
    public class PromotionRepo : IPromotionRepo<Promotion>
    {
        /// <summary>
        /// Owned by this repository: Dispose disposes it and sets it to null, so the repository
        /// can't be used afterwards.
        /// </summary>
        private HRContext _context;
        public PromotionRepo(HRContext context)
        {
            _context = context;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the context only when reached from Dispose(); nulling the field afterwards
        /// makes a second Dispose a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == false)
                return;
            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }

        public double GetPromotionSerial()
        {
            // Pulls every stored serial into memory and adds one to what GetMaxOfCollection
            // yields; e.g. if it yields 7 for the serials 3, 7 and 5, the next serial is 8.
            return _context.Promotions.AsNoTracking().Select(p => p.Serial).ToList().GetMaxOfCollection() + 1;
        }

        public void Add(Promotion entity)
        {
            // Runs before the snapshot is completed, so only the bands the caller submitted have
            // their current amounts changed; the bands appended below are not applied.
            SetEmployee(entity, true);

            if (entity.SalaryDetailOlds.Count > 0)
            {
                // Ties each submitted line to this promotion's serial and employee, overriding
                // whatever the caller sent for them.
                entity.SalaryDetailOlds.ToList().ForEach(p =>
                {
                    p.LinkSerial = entity.Serial;
                    p.EmployeeCode = entity.EmployeeCode;
                });
                // Completes the snapshot so it covers every band the employee currently has. A
                // band not submitted gets a new line copying the current row, while a submitted
                // band only takes the current TotalAmount and the serial. E.g. submitted bands A
                // and B against current bands A, B and C yield three lines, with C copied whole.
                _context.SalaryDetails.Where(s => s.EmployeeCode == entity.EmployeeCode).ToList().ForEach(p =>
                {
                    if (!entity.SalaryDetailOlds.Any(s => s.BandCode == p.BandCode))
                    {
                        entity.SalaryDetailOlds.Add(new SalaryDetailOld
                        {
                            PromotionCode = entity.PromotionCode,
                            EmployeeCode = entity.EmployeeCode,
                            BranchCode = p.BranchCode,
                            YearNo = p.YearNo,
                            PeriodNo = p.PeriodNo,
                            BandCode = p.BandCode,
                            TotalAmount = p.TotalAmount,
                            Remarks = p.Remarks,
                            LinkSerial = entity.Serial,
                            ProcessSource = p.ProcessSource,
                            ProcessType = p.ProcessType,
                            ParentBand = p.ParentBand,
                            CalcOnSalary = p.CalcOnSalary,
                            UsedInMonth = p.UsedInMonth,
                            UsedInSalaryTemplate = p.UsedInSalaryTemplate,
                            Recurring = p.Recurring
                        });
                    }
                    else
                    {
                        var band = entity.SalaryDetailOlds.FirstOrDefault(s => s.BandCode == p.BandCode);
                        band.TotalAmount = p.TotalAmount;
                        band.LinkSerial = entity.Serial;
                    }
                });
                // Lines are staged only when the caller sent at least one; with an empty
                // collection the employee's bands are not recorded at all.
                _context.SalaryDetailsOld.AddRange(entity.SalaryDetailOlds);
            }

            _context.Promotions.Add(entity);
        }

        /// <summary>
        /// Moves the employee between a promotion's Old and New values. With isNew true it first
        /// records the employee's current values in the Old fields, then writes the New values;
        /// with false it writes the stored Old values back. The grade is touched only when
        /// NewEmployeeGradeCode has a value. If no employee matches the code, nothing changes, the
        /// Old fields included.
        /// </summary>
        private void SetEmployee(Promotion entity, bool isNew = true)
        {
            var e = _context.Employees.FirstOrDefault(e => e.EmployeeCode == entity.EmployeeCode);
            if (e != null)
            {
                if (isNew)
                {
                    entity.OldLocation = e.LocationCode;
                    entity.OldSection = e.SectionCode;
                    entity.OldPosition = e.PositionCode;
                    entity.OldLevel = e.LevelCode;
                    entity.OldSalary = e.TotalSalary;
                    entity.OldBasicSalary = e.BasicSalary;
                    if (entity.NewEmployeeGradeCode.HasValue)
                        entity.OldEmployeeGradeCode = e.EmployeeGradeCode;
                }
                e.LocationCode = isNew ? entity.NewLocation : entity.OldLocation;
                e.SectionCode = isNew ? entity.NewSection : entity.OldSection;
                e.PositionCode = isNew ? entity.NewPosition : entity.OldPosition;
                e.LevelCode = isNew ? entity.NewLevel : entity.OldLevel;
                e.BasicSalary = isNew ? entity.NewBasicSalary : entity.OldBasicSalary;
                e.TotalSalary = isNew ? entity.NewSalary : entity.OldSalary;
                if (entity.NewEmployeeGradeCode.HasValue)
                    e.EmployeeGradeCode = isNew ? entity.NewEmployeeGradeCode : entity.OldEmployeeGradeCode;
                // The creator and creation date stand in when the promotion carries no
                // modification audit yet, as on a first Add.
                e.Audit.ModifiedBy = entity.Audit.ModifiedBy ?? entity.Audit.CreatedBy;
                e.Audit.ModificationDate = entity.Audit.ModificationDate ?? entity.Audit.CreationDate;

                // Flags exactly the columns written above, plus the two audit fields, as modified
                // for the update.
                _context.Employees.Attach(e);
                _context.Entry(e).Property(x => x.LocationCode).IsModified = true;
                _context.Entry(e).Property(x => x.SectionCode).IsModified = true;
                _context.Entry(e).Property(x => x.PositionCode).IsModified = true;
                _context.Entry(e).Property(x => x.LevelCode).IsModified = true;
                _context.Entry(e).Property(x => x.BasicSalary).IsModified = true;
                _context.Entry(e).Property(x => x.TotalSalary).IsModified = true;
                if (entity.NewEmployeeGradeCode.HasValue)
                    _context.Entry(e).Property(x => x.EmployeeGradeCode).IsModified = true;
                _context.Entry(e.Audit).Property(x => x.ModifiedBy).IsModified = true;
                _context.Entry(e.Audit).Property(x => x.ModificationDate).IsModified = true;

                // Sets each matching current band's Amount to the line's NewAmount when applying,
                // or to its stored Amount when reverting; a line whose band the employee no longer
                // has is skipped.
                foreach (var p in entity.SalaryDetailOlds)
                {
                    var currentBandAmount = _context.SalaryDetails.FirstOrDefault(e => e.EmployeeCode == entity.EmployeeCode && e.BandCode == p.BandCode);
                    if (currentBandAmount != null)
                        currentBandAmount.Amount = isNew ? p.NewAmount : p.Amount;
                }
            }
        }

        /// <summary>
        /// Requires a stored promotion with the same PromotionCode; if none exists, dbEntity is
        /// null and Entry throws.
        /// </summary>
        public void Edit(Promotion entity)
        {
            var dbEntity = _context.Promotions.Include(e => e.SalaryDetailOlds).FirstOrDefault(e => e.PromotionCode == entity.PromotionCode);
            _context.Entry(dbEntity).Reference(p => p.Audit).Load();
            //update audit fields 
            entity.Audit.CreatedBy = dbEntity.Audit.CreatedBy;
            // Creator, creation date, serial, Closed and IsEditable always come from the stored
            // row, so the incoming values for these never reach SetValues below.
            entity.Audit.CreationDate = dbEntity.Audit.CreationDate;
            entity.Serial = dbEntity.Serial;
            entity.Closed = dbEntity.Closed;
            entity.IsEditable = dbEntity.IsEditable;

            // The employee is put back to the stored Old values first, so they are captured again
            // rather than this promotion's own New values.
            SetEmployee(dbEntity, false);
            // Records the reverted values as Old and applies the incoming New values; e.g. a level
            // moved from 2 to 3 and then edited to 4 keeps Old 2 and ends at 4.
            SetEmployee(entity, true);

            if (entity.SalaryDetailOlds.Count > 0)
            {
                entity.SalaryDetailOlds.ToList().ForEach(p =>
                {
                    // Uses the stored serial, the same value already copied into entity.Serial
                    // above.
                    p.LinkSerial = dbEntity.Serial;
                    p.PromotionCode = entity.PromotionCode;
                    p.EmployeeCode = entity.EmployeeCode;
                });
                // Same completion as in Add: missing bands are copied from the employee's current
                // rows, submitted ones take the current TotalAmount.
                _context.SalaryDetails.Where(s => s.EmployeeCode == entity.EmployeeCode).ToList().ForEach(p =>
                {
                    if (!entity.SalaryDetailOlds.Any(s => s.BandCode == p.BandCode))
                    {
                        entity.SalaryDetailOlds.Add(new SalaryDetailOld
                        {
                            PromotionCode = entity.PromotionCode,
                            EmployeeCode = entity.EmployeeCode,
                            BranchCode = p.BranchCode,
                            YearNo = p.YearNo,
                            PeriodNo = p.PeriodNo,
                            BandCode = p.BandCode,
                            TotalAmount = p.TotalAmount,
                            Remarks = p.Remarks,
                            LinkSerial = entity.Serial,
                            ProcessSource = p.ProcessSource,
                            ProcessType = p.ProcessType,
                            ParentBand = p.ParentBand,
                            CalcOnSalary = p.CalcOnSalary,
                            UsedInMonth = p.UsedInMonth,
                            UsedInSalaryTemplate = p.UsedInSalaryTemplate,
                            Recurring = p.Recurring
                        });
                    }
                    else
                    {
                        var band = entity.SalaryDetailOlds.FirstOrDefault(s => s.BandCode == p.BandCode);
                        band.TotalAmount = p.TotalAmount;
                        band.LinkSerial = entity.Serial;
                    }
                });
                // The stored snapshot is replaced wholesale: every stored line is deleted and the
                // rebuilt set inserted. When the edit sends no lines, the stored snapshot is left
                // as it is.
                _context.SalaryDetailsOld.RemoveRange(dbEntity.SalaryDetailOlds);
                _context.SalaryDetailsOld.AddRange(entity.SalaryDetailOlds);
            }
            // Copies the incoming scalar values onto the tracked stored row so the context records
            // them as changes; SetValues copies no navigation collections.
            _context.Entry(dbEntity).CurrentValues.SetValues(entity);
            _context.Entry(dbEntity.Audit).CurrentValues.SetValues(entity.Audit);
        }

        public List<Promotion> GetAll()
        {
            // Untracked, so edits to the returned rows are not saved through this context.
            return _context.Promotions.AsNoTracking().ToList();
        }
        public IQueryable<Promotion> GetAsQueryable()
        {
            return _context.Promotions.AsNoTracking().AsQueryable();
        }
        public IQueryable<Promotion> FindBy(System.Linq.Expressions.Expression<Func<Promotion, bool>> predicate)
        {
            // Unlike the other reads this query is tracked, so the context picks up edits to its
            // results; ClosePreviousOpen edits a row obtained through it.
            return _context.Promotions.Where(predicate);
        }

        public Promotion GetById(int id)
        {
            // Includes the snapshot lines, which Remove needs to revert the salary bands; the row
            // comes back untracked.
            return _context.Promotions.AsNoTracking().Include(p => p.SalaryDetailOlds).FirstOrDefault(p => p.PromotionCode == id);
        }

        /// <summary>
        /// Builds the query without running it. A full search always filters by SystemType and adds
        /// each other condition only when its field is set; a quick search with an empty term
        /// returns every promotion, without even the SystemType filter.
        /// </summary>
        public IQueryable<Promotion> SearchPromotions(SearchPromotionModel search)
        {
            // The default sort, newest PromotionDate first, is set only when a paging request is
            // present.
            if (search.PagingRequest != null)
                search.SetSortByCustomColumn("PromotionDate", DALTATO.ExtensionMethods.Paging.SortDirection.desc);

            IQueryable<Promotion> qf = _context.Promotions.AsNoTracking().AsQueryable();
            if (!search.IsQuickSearch)
            {
                // The date bounds drop their time part: a to-date of 15:30 becomes midnight of
                // that day, so a PromotionDate later on that same day falls outside the range.
                qf = qf.Where(p => p.SystemType == search.SrchSystemType)
                       .WhereIf(search.SrchEmployeeCode.HasValue, p => p.EmployeeCode == search.SrchEmployeeCode)
                       .WhereIf(search.SrchPromotionReasonCode.HasValue, p => p.PromotionReasonCode == search.SrchPromotionReasonCode)
                       .WhereIf(search.SrchOldLocation.HasValue, p => p.OldLocation == search.SrchOldLocation)
                       .WhereIf(search.SrchNewLocation.HasValue, p => p.NewLocation == search.SrchNewLocation)
                       .WhereIf(!string.IsNullOrEmpty(search.SrchOldSection), p => p.OldSection == search.SrchOldSection)
                       .WhereIf(!string.IsNullOrEmpty(search.SrchNewSection), p => p.NewSection == search.SrchNewSection)
                       .WhereIf(!string.IsNullOrEmpty(search.SrchOldPosition), p => p.OldPosition == search.SrchOldPosition)
                       .WhereIf(!string.IsNullOrEmpty(search.SrchNewPosition), p => p.NewPosition == search.SrchNewPosition)
                       .WhereIf(search.SrchOldLevel.HasValue, p => p.OldLevel == search.SrchOldLevel)
                       .WhereIf(search.SrchNewLevel.HasValue, p => p.NewLevel == search.SrchNewLevel)
                       .WhereIf(search.SrchFromDate.HasValue, p => p.PromotionDate >= search.SrchFromDate.Value.Date)
                       .WhereIf(search.SrchToDate.HasValue, p => p.PromotionDate <= search.SrchToDate.Value.Date)
                       .WhereIf(search.SrchFromOldSalary.HasValue, p => p.OldSalary >= search.SrchFromOldSalary)
                       .WhereIf(search.SrchToOldSalary.HasValue, p => p.OldSalary <= search.SrchToOldSalary)
                       .WhereIf(search.SrchFromNewSalary.HasValue, p => p.NewSalary >= search.SrchFromNewSalary)
                       .WhereIf(search.SrchToNewSalary.HasValue, p => p.NewSalary <= search.SrchToNewSalary)
                       .WhereIf(search.SrchIsClosed.HasValue, p => p.Closed == search.SrchIsClosed);
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                qf = ApplyQuickSearch(search, qf);
            }
            return qf;
        }

        /// <summary>
        /// Numbers are matched on their text form, so a partial term hits them; e.g. the term 150
        /// matches an OldSalary of 1500.
        /// </summary>
        private static IQueryable<Promotion> ApplyQuickSearch(SearchPromotionModel search, IQueryable<Promotion> lstEntities)
        {
            // A row matches when any one of the fields contains the term.
            lstEntities = lstEntities.
                             WhereIf(!string.IsNullOrEmpty(search.SrchQuickSearch), p => p.EmployeeCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch)
                            || p.EmployeeCodeNavigation.Name.Contains(search.SrchQuickSearch)
                            || p.OldSalary.ToString().Contains(search.SrchQuickSearch)
                            || p.NewSalary.ToString().Contains(search.SrchQuickSearch)
                            || p.EmployeeCode.ToString().Contains(search.SrchQuickSearch)
                            || p.Serial.ToString().Contains(search.SrchQuickSearch));
            return lstEntities;
        }
        /// <summary>
        /// Expects the promotion with its SalaryDetailOlds loaded, as GetById returns it;
        /// SetEmployee then restores the employee's Old values and sets each band back to its
        /// stored Amount.
        /// </summary>
        public void Remove(Promotion entity)
        {
            SetEmployee(entity, false);

            // A copy of the stored lines, taken before the loop below appends to the collection.
            var storedOlds = entity.SalaryDetailOlds.ToList();
            if (entity.SalaryDetailOlds.Count > 0)
            {
                _context.SalaryDetails.Where(s => s.EmployeeCode == entity.EmployeeCode).ToList().ForEach(p =>
                {
                    if (!entity.SalaryDetailOlds.Any(s => s.BandCode == p.BandCode))
                    {
                        entity.SalaryDetailOlds.Add(new SalaryDetailOld
                        {
                            PromotionCode = entity.PromotionCode,
                            EmployeeCode = entity.EmployeeCode,
                            BranchCode = p.BranchCode,
                            YearNo = p.YearNo,
                            PeriodNo = p.PeriodNo,
                            BandCode = p.BandCode,
                            TotalAmount = p.TotalAmount,
                            Remarks = p.Remarks,
                            LinkSerial = entity.Serial,
                            ProcessSource = p.ProcessSource,
                            ProcessType = p.ProcessType,
                            ParentBand = p.ParentBand,
                            CalcOnSalary = p.CalcOnSalary,
                            UsedInMonth = p.UsedInMonth,
                            UsedInSalaryTemplate = p.UsedInSalaryTemplate,
                            Recurring = p.Recurring
                        });
                    }
                });
                // Only the stored snapshot rows are removed; the lines added above were never
                // saved, so they are dropped again.
                _context.SalaryDetailsOld.RemoveRange(storedOlds);
                // Puts the collection back to the stored lines only.
                entity.SalaryDetailOlds = storedOlds;
            }
            // Staged after the snapshot removal; the next older open promotion is then reopened
            // for editing.
            _context.Promotions.Remove(entity);
            OpenEditForLastNotClosedPromotion(entity);
        }
        /// <summary>
        /// Picks the employee's open promotion in the same system type with the highest
        /// PromotionCode below the removed one and sets IsEditable true, the reverse of
        /// ClosePreviousOpen. E.g. open codes 4 and 9 below a removed 12 reopen 9; with none,
        /// nothing changes.
        /// </summary>
        private void OpenEditForLastNotClosedPromotion(Promotion entity)
        {
            Promotion dbPromtion = _context.Promotions.Where(p => p.SystemType == entity.SystemType
                                                               && p.EmployeeCode == entity.EmployeeCode
                                                               && p.PromotionCode < entity.PromotionCode
                                                               && p.Closed == false)
                                                      .OrderByDescending(p => p.PromotionCode).FirstOrDefault();
            if (dbPromtion != null)
            {
                dbPromtion.IsEditable = true;
                dbPromtion.Audit.ModifiedBy = entity.Audit.ModifiedBy;
                dbPromtion.Audit.ModificationDate = entity.Audit.ModificationDate;
                // Only IsEditable and the two audit fields are flagged for the update.
                _context.Promotions.Attach(dbPromtion);
                _context.Entry(dbPromtion).Property(x => x.IsEditable).IsModified = true;
                _context.Entry(dbPromtion.Audit).Property(x => x.ModifiedBy).IsModified = true;
                _context.Entry(dbPromtion.Audit).Property(x => x.ModificationDate).IsModified = true;
            }
        }
        public IQueryable<SalaryDetailOld> GetSalaryDetailOlds(int promotionCode)
        {
            // Untracked snapshot lines of one promotion; an unknown code yields an empty result.
            return _context.SalaryDetailsOld.AsNoTracking().Where(p => p.PromotionCode == promotionCode).AsQueryable();
        }

        //close previous open promotion for employee
        public void ClosePreviousOpen(int? systemType, int employeeCode, int promotionCode, int actionBy, DateTime actionDate)
        {
            // Finds the same row OpenEditForLastNotClosedPromotion would: the open promotion with
            // the highest code below promotionCode for this employee and system type. Closed is
            // left as it is; only IsEditable turns false, with the given user and date as audit.
            var promotion = FindBy(p => p.SystemType == systemType && p.EmployeeCode == employeeCode && p.Closed == false && p.PromotionCode < promotionCode)
                            .OrderByDescending(p => p.PromotionCode).FirstOrDefault();
            if (promotion != null)
            {
                promotion.IsEditable = false;
                promotion.Audit.ModifiedBy = actionBy;
                promotion.Audit.ModificationDate = actionDate;
                _context.Promotions.Attach(promotion);
                _context.Entry(promotion).Property(x => x.IsEditable).IsModified = true;
                _context.Entry(promotion.Audit).Property(x => x.ModifiedBy).IsModified = true;
                _context.Entry(promotion.Audit).Property(x => x.ModificationDate).IsModified = true;
            }
        }
    }
}
