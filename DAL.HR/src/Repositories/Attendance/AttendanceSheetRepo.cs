/*
 * Reads and writes attendance data: monthly time sheets with one column per day, per-user
 * attendance modification rights, and per-section attendance closings. Every write only stages
 * changes in the shared HRContext, because no method here calls SaveChanges, so the caller commits
 * them. GetTimeSheets is the one read that uses Dapper on its own SQL connection instead of EF. It
 * first calls GetEmployeeClosedAttandance so that employees named in a closing for the searched
 * sections, month and year are left out. Disposing the repository also disposes the injected
 * context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Entities.Attendance;
using DAL.HR.IRepositories.Attendance;
using DAL.HR.Model.Attendance;
using DAL.HR.Model.Attendance.Search;
using Microsoft.EntityFrameworkCore;

namespace DAL.HR.Repositories.Attendance;

public class AttendanceSheetRepo : IAttendanceSheetRepo<TimeSheet>, IDisposable
{
    /// <summary>
    /// Used by every method for queries and change tracking. Dispose sets it to null, so a second
    /// Dispose does nothing.
    /// </summary>
    private HRContext _context;

    public AttendanceSheetRepo(HRContext context)
    {
        _context = context;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the disposing path does work, because the context is the only resource held. The null
    /// check plus the reset keeps repeated calls harmless.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
            return;
        if (_context is null)
            return;

        _context.Dispose();
        _context = null;
    }

    /// <summary>
    /// Inserts or updates time sheets keyed by employee, period and year. New rows get consecutive
    /// serials and the employee's section. Existing rows get their day columns and MDT overwritten.
    /// </summary>
    public void SaveTimeSheet(List<TimeSheet> entities)
    {
        // Read once before the loop, then advanced locally for each insert. For example, with a
        // current maximum of 40, two new sheets get serials 41 and 42. An empty table yields null,
        // which becomes 0, so the first serial is 1.
        var maxSerial = _context.TimeSheets.Max(p => p.Serial) ?? 0;
        entities.ForEach((entity) =>
        {
            // This queries the database rather than the entities added earlier in the same loop.
            TimeSheet qd = _context.TimeSheets.FirstOrDefault(p => p.EmployeeCode == entity.EmployeeCode && p.Period == entity.Period && p.PYear == entity.PYear);
            if (qd is null)
            {
                // Null when the employee code matches no employee, and the sheet is then added
                // with no section.
                var sectionCode = _context.Employees.FirstOrDefault(p => p.EmployeeCode == entity.EmployeeCode)?.SectionCode;
                entity.SectionCode = sectionCode;
                entity.Serial = maxSerial + 1;
                _context.TimeSheets.Add(entity);
                maxSerial++;
            }
            else
            {
                // The incoming creation fields describe this save, so they become the stored row's
                // modification fields.
                qd.Audit.ModifiedBy = entity.Audit.CreatedBy;
                qd.Audit.ModificationDate = entity.Audit.CreationDate;
                // Written back onto the input so the caller sees the serial and section of the row
                // that actually holds the data.
                entity.Serial = qd.Serial;
                entity.SectionCode = qd.SectionCode;
                qd.C01 = entity.C01;
                qd.C02 = entity.C02;
                qd.C03 = entity.C03;
                qd.C04 = entity.C04;
                qd.C05 = entity.C05;
                qd.C06 = entity.C06;
                qd.C07 = entity.C07;
                qd.C08 = entity.C08;
                qd.C09 = entity.C09;
                qd.C10 = entity.C10;
                qd.C11 = entity.C11;
                qd.C12 = entity.C12;
                qd.C13 = entity.C13;
                qd.C14 = entity.C14;
                qd.C15 = entity.C15;
                qd.C16 = entity.C16;
                qd.C17 = entity.C17;
                qd.C18 = entity.C18;
                qd.C19 = entity.C19;
                qd.C20 = entity.C20;
                qd.C21 = entity.C21;
                qd.C22 = entity.C22;
                qd.C23 = entity.C23;
                qd.C24 = entity.C24;
                qd.C25 = entity.C25;
                qd.C26 = entity.C26;
                qd.C27 = entity.C27;
                qd.C28 = entity.C28;
                qd.C29 = entity.C29;
                qd.C30 = entity.C30;
                qd.C31 = entity.C31;
                qd.MDT = entity.MDT;

                // Each copied column is flagged explicitly. UPDATE then includes all of them even
                // when a value equals the one already tracked.
                _context.Entry(qd).Property(p => p.C01).IsModified = true;
                _context.Entry(qd).Property(p => p.C02).IsModified = true;
                _context.Entry(qd).Property(p => p.C03).IsModified = true;
                _context.Entry(qd).Property(p => p.C04).IsModified = true;
                _context.Entry(qd).Property(p => p.C05).IsModified = true;
                _context.Entry(qd).Property(p => p.C06).IsModified = true;
                _context.Entry(qd).Property(p => p.C07).IsModified = true;
                _context.Entry(qd).Property(p => p.C08).IsModified = true;
                _context.Entry(qd).Property(p => p.C09).IsModified = true;
                _context.Entry(qd).Property(p => p.C10).IsModified = true;
                _context.Entry(qd).Property(p => p.C11).IsModified = true;
                _context.Entry(qd).Property(p => p.C12).IsModified = true;
                _context.Entry(qd).Property(p => p.C13).IsModified = true;
                _context.Entry(qd).Property(p => p.C14).IsModified = true;
                _context.Entry(qd).Property(p => p.C15).IsModified = true;
                _context.Entry(qd).Property(p => p.C16).IsModified = true;
                _context.Entry(qd).Property(p => p.C17).IsModified = true;
                _context.Entry(qd).Property(p => p.C18).IsModified = true;
                _context.Entry(qd).Property(p => p.C19).IsModified = true;
                _context.Entry(qd).Property(p => p.C20).IsModified = true;
                _context.Entry(qd).Property(p => p.C21).IsModified = true;
                _context.Entry(qd).Property(p => p.C22).IsModified = true;
                _context.Entry(qd).Property(p => p.C23).IsModified = true;
                _context.Entry(qd).Property(p => p.C24).IsModified = true;
                _context.Entry(qd).Property(p => p.C25).IsModified = true;
                _context.Entry(qd).Property(p => p.C26).IsModified = true;
                _context.Entry(qd).Property(p => p.C27).IsModified = true;
                _context.Entry(qd).Property(p => p.C28).IsModified = true;
                _context.Entry(qd).Property(p => p.C29).IsModified = true;
                _context.Entry(qd).Property(p => p.C30).IsModified = true;
                _context.Entry(qd).Property(p => p.C31).IsModified = true;
                _context.Entry(qd).Property(p => p.MDT).IsModified = true;
            }
        });
    }

    /// <summary>
    /// Lists employees for the searched sections and type, each joined to their time sheet for the
    /// month if one exists. Filters are appended to the SQL text with matching parameters.
    /// </summary>
    public List<TimeSheetModel> GetTimeSheets(SearchTimeSheetModel search)
    {
        using var cn = new System.Data.SqlClient.SqlConnection(ConnectionManager.BranchConnectionString);
        // Start day of the attendance period. Single throws if the config key is missing or
        // appears twice.
        var sp = Convert.ToInt32(_context.ConfigParameters.Single(p => p.ConfigKey == "WFStartPeriodTransaction").ConfigValue);
        // When the period starts on day 1 it matches the calendar month. Otherwise it begins in
        // the previous month. Example: sp 21, month 1 of year Y gives begin month 12 of year Y-1.
        var Month = sp == 1 ? search.Month : search.Month == 1 ? 12 : search.Month - 1;
        var Year = sp != 1 && search.Month == 1 ? search.Year - 1 : search.Year;
        DateTime BeginDate = new DateTime(Year, Month, sp);
        // Continuing that example, EndDate is day 20 of month 1 of year Y. With sp 1, EndDate is
        // day 1 of the following month.
        DateTime EndDate = sp != 1 ? new DateTime(search.Year, search.Month, sp - 1) : new DateTime(search.Year, search.Month, sp).AddMonths(1);
        var displayResignationEmployee = Convert.ToBoolean(_context.ConfigParameters.Single(p => p.ConfigKey == "AttendDisplayResignationEmployee").ConfigValue);
        // Employee codes that appear in a closing for these sections and this month. They are
        // excluded below.
        List<int> EmployeeCodes = GetEmployeeClosedAttandance(search);
        // ts.[01] through ts.[31] are aliased C01 to C31 so Dapper maps them onto TimeSheetModel
        // by name. The LEFT JOIN keeps employees without a sheet, and their C columns and
        // TimeEmployeeCode come back null. The WHERE clause keeps only employees on the attendance
        // machine who were hired before EndDate.
        string q =
        @"SELECT @EndDate AS EndDate, @BeginDate AS BeginDate, e.HiringDate, e.ResignationDate,
                        e.SectionCode, e.EmployeeCode, e.Name AS EmployeeName, p.Name AS PositionName, e.Arabic_Name AS EmployeeNameAR, p.Arabic_Name AS PositionNameAR,
                        ts.[01] AS C01, ts.[02] AS C02, ts.[03] AS C03, ts.[04] AS C04, ts.[05] AS C05, ts.[06] AS C06, ts.[07] AS C07, ts.[08] AS C08, ts.[09] AS C09, ts.[10] AS C10,
                        ts.[11] AS C11, ts.[12] AS C12, ts.[13] AS C13, ts.[14] AS C14, ts.[15] AS C15, ts.[16] AS C16, ts.[17] AS C17, ts.[18] AS C18, ts.[19] AS C19, ts.[20] AS C20,
                        ts.[21] AS C21, ts.[22] AS C22, ts.[23] AS C23, ts.[24] AS C24, ts.[25] AS C25, ts.[26] AS C26, ts.[27] AS C27, ts.[28] AS C28, ts.[29] AS C29, ts.[30] AS C30,
                        ts.[31] AS C31,
                        ts.TotalDays, ee.DefaultShiftCode, ts.EmployeeCode AS TimeEmployeeCode, ee.TimeScheduleTypeCode
                        FROM Employees e INNER JOIN Positions p ON e.PositionCode = p.PositionCode
                        LEFT JOIN TimeSheet ts ON e.EmployeeCode = ts.EmployeeCode AND ts.Period = @Month AND ts.PYear = @Year
                        LEFT JOIN EmployeesExtend ee ON e.EmployeeCode = ee.EmployeeExtendCode
                        WHERE e.OutofattendanceMachine = 0 AND e.SectionCode IN @SectionCodes AND e.EmployeeType = @EmployeeType AND @EndDate > e.HiringDate
                        "
        ;
        DynamicParameters parameters = new DynamicParameters();
        parameters.Add("BeginDate", BeginDate);
        parameters.Add("EndDate", EndDate);
        // The sheet is matched on the searched month and year, not on the shifted ones used for
        // BeginDate.
        parameters.Add("Month", search.Month);
        parameters.Add("Year", search.Year);
        // Dapper expands an array parameter after IN into one parameter per element.
        parameters.Add("SectionCodes", search.SectionCodes?.ToArray());
        // Casual employees are stored with type 1, all others with 0.
        parameters.Add("EmployeeType", search.IsCasual ? 1 : 0);
        // Each optional filter adds a clause only when its value is present, so an empty list or
        // string leaves the query unrestricted on that column.
        if (search.UserEmployees is not null && search.UserEmployees.Count != 0)
        {
            q += " AND e.EmployeeCode IN @UserEmployees";
            parameters.Add("UserEmployees", search.UserEmployees.ToArray());
        }
        if (EmployeeCodes is not null && EmployeeCodes.Count != 0)
        {
            q += " AND e.EmployeeCode NOT IN @EmployeeCodes";
            parameters.Add("EmployeeCodes", EmployeeCodes.ToArray());
        }
        if (search.EmployeeCode != null)
        {
            q += " AND e.EmployeeCode = @EmployeeCode";
            parameters.Add("EmployeeCode", search.EmployeeCode.Value);
        }
        if (!string.IsNullOrEmpty(search.DepartmentCode))
        {
            q += " AND e.DepartmentCode = @DepartmentCode";
            parameters.Add("DepartmentCode", search.DepartmentCode);
        }
        if (!string.IsNullOrEmpty(search.DivisionCode))
        {
            q += " AND e.DivisionCode = @DivisionCode";
            parameters.Add("DivisionCode", search.DivisionCode);
        }
        // When the setting is on, employees who resigned during the period are still listed; when
        // it is off, only those resigning after EndDate are listed. Employees with no resignation
        // date are always listed.
        if (displayResignationEmployee)
        {
            q += " AND (e.ResignationDate IS NULL OR e.ResignationDate > @BeginDate)";
        }
        else
        {
            q += " AND (e.ResignationDate IS NULL OR e.ResignationDate > @EndDate)";
        }
        // Fixed ordering so callers get employees in code order.
        q += " ORDER BY e.EmployeeCode";

        // The connection is opened by Dapper and released by the using declaration when the method
        // returns.
        return cn.Query<TimeSheetModel>(q, parameters).ToList();
    }

    public List<UserModifyAttendance> GetUserModifyAttendance(List<int> SecurityUserCodes)
    {
        // Returns an empty list when no code matches.
        return _context.UserModifyAttendances.Where(p => SecurityUserCodes.Contains(p.SecurityUserCode)).ToList();
    }
    /// <summary>
    /// Upsert keyed on SecurityUserCode. SingleOrDefault throws if more than one stored row has the
    /// same code.
    /// </summary>
    public void SaveUserModifyAttendance(List<UserModifyAttendance> entities)
    {
        foreach (UserModifyAttendance entity in entities)
        {
            UserModifyAttendance dbEntity = _context.UserModifyAttendances.SingleOrDefault(p => p.SecurityUserCode == entity.SecurityUserCode);
            if (dbEntity is null)
            {
                _context.UserModifyAttendances.Add(entity);
            }
            else
            {
                // Reuses the stored key and moves the incoming creator fields into the modifier
                // fields. The original creation fields are then restored so SetValues does not
                // overwrite them.
                entity.UserModifyAttendanceCode = dbEntity.UserModifyAttendanceCode;
                entity.ModifiedBy = entity.CreatedBy;
                entity.ModificationDate = entity.CreationDate;
                entity.CreationDate = dbEntity.CreationDate;
                entity.CreatedBy = dbEntity.CreatedBy;
                // Copies every scalar property of the incoming object onto the tracked row.
                _context.Entry(dbEntity).CurrentValues.SetValues(entity);
            }
        }
    }
    /// <summary>
    /// Replaces a closing's detail rows and header values, found by CloseAttendanceCode. The record
    /// must exist, since a null dbEntity makes the next line throw.
    /// </summary>
    public void ReOpenAttendance(CloseAttendance entity)
    {
        var dbEntity = _context.CloseAttendances.Include(p => p.CloseAttendanceDetail).SingleOrDefault(p => p.CloseAttendanceCode == entity.CloseAttendanceCode);
        entity.CreationDate = dbEntity.CreationDate;
        entity.CreatedBy = dbEntity.CreatedBy;

        // Old details are removed and the incoming ones are re-keyed to the stored header before
        // being added. This leaves the closing with exactly the new set.
        _context.CloseAttendanceDetails.RemoveRange(dbEntity.CloseAttendanceDetail);
        entity.CloseAttendanceDetail.ToList().ForEach(x =>
        {
            x.CloseAttendanceCode = dbEntity.CloseAttendanceCode;
        });
        _context.CloseAttendanceDetails.AddRange(entity.CloseAttendanceDetail);
        _context.Entry(dbEntity).CurrentValues.SetValues(entity);
        // Marking the whole entry Modified makes the UPDATE write every column, not only those
        // SetValues changed.
        _context.Entry(dbEntity).State = EntityState.Modified;
    }
    /// <summary>
    /// Same steps as the single-record overload, applied to each closing in turn.
    /// </summary>
    public void ReOpenAttendance(List<CloseAttendance> entities)
    {
        foreach (CloseAttendance entity in entities)
        {
            var dbEntity = _context.CloseAttendances.Include(p => p.CloseAttendanceDetail).SingleOrDefault(p => p.CloseAttendanceCode == entity.CloseAttendanceCode);
            entity.CreationDate = dbEntity.CreationDate;
            entity.CreatedBy = dbEntity.CreatedBy;

            _context.CloseAttendanceDetails.RemoveRange(dbEntity.CloseAttendanceDetail);
            entity.CloseAttendanceDetail.ToList().ForEach(x =>
            {
                x.CloseAttendanceCode = dbEntity.CloseAttendanceCode;
            });
            _context.CloseAttendanceDetails.AddRange(entity.CloseAttendanceDetail);
            _context.Entry(dbEntity).CurrentValues.SetValues(entity);
            _context.Entry(dbEntity).State = EntityState.Modified;
        }
    }
    /// <summary>
    /// Upsert of a closing keyed on section, period, year and creating user, so different users get
    /// separate closings for the same section and month.
    /// </summary>
    public void CloseAttendance(CloseAttendance entity)
    {
        CloseAttendance dbEntity = _context.CloseAttendances.Include(p => p.CloseAttendanceDetail).SingleOrDefault(p => p.SectionCode == entity.SectionCode && p.Period == entity.Period && p.PYear == entity.PYear && p.CreatedBy == entity.CreatedBy);
        if (dbEntity is null)
        {
            _context.CloseAttendances.Add(entity);
        }
        else
        {
            // Keeps the stored key and creation audit, and records this call's creator and time as
            // the modification.
            entity.CloseAttendanceCode = dbEntity.CloseAttendanceCode;
            entity.ModificationDate = entity.CreationDate;
            entity.ModifiedBy = entity.CreatedBy;
            entity.CreationDate = dbEntity.CreationDate;
            entity.CreatedBy = dbEntity.CreatedBy;

            // Stored details are dropped and replaced by the incoming ones, re-keyed to the stored
            // header.
            _context.CloseAttendanceDetails.RemoveRange(dbEntity.CloseAttendanceDetail);
            entity.CloseAttendanceDetail.ToList().ForEach(x =>
            {
                x.CloseAttendanceCode = dbEntity.CloseAttendanceCode;
            });
            _context.CloseAttendanceDetails.AddRange(entity.CloseAttendanceDetail);

            _context.Entry(dbEntity).CurrentValues.SetValues(entity);
            _context.Entry(dbEntity).State = EntityState.Modified;
        }
    }
    /// <summary>
    /// Runs the same lookup per closing. On a match, the incoming details are re-keyed and added,
    /// and the header values are copied over.
    /// </summary>
    public void CloseAttendance(List<CloseAttendance> entities)
    {
        foreach (CloseAttendance entity in entities)
        {
            CloseAttendance dbEntity = _context.CloseAttendances.Include(p => p.CloseAttendanceDetail).SingleOrDefault(p => p.SectionCode == entity.SectionCode && p.Period == entity.Period && p.PYear == entity.PYear && p.CreatedBy == entity.CreatedBy);
            if (dbEntity is null)
            {
                _context.CloseAttendances.Add(entity);
            }
            else
            {
                entity.CloseAttendanceCode = dbEntity.CloseAttendanceCode;
                entity.ModificationDate = entity.CreationDate;
                entity.ModifiedBy = entity.CreatedBy;
                entity.CreationDate = dbEntity.CreationDate;
                entity.CreatedBy = dbEntity.CreatedBy;

                entity.CloseAttendanceDetail.ToList().ForEach(x =>
                {
                    x.CloseAttendanceCode = dbEntity.CloseAttendanceCode;
                });
                _context.CloseAttendanceDetails.AddRange(entity.CloseAttendanceDetail);

                _context.Entry(dbEntity).CurrentValues.SetValues(entity);
                _context.Entry(dbEntity).State = EntityState.Modified;
            }
        }
    }
    /// <summary>
    /// Flattens the details of every closing for the searched sections, month and year into
    /// employee codes. An employee closed in several closings appears once per detail.
    /// </summary>
    public List<int> GetEmployeeClosedAttandance(SearchTimeSheetModel search)
    {
        List<int> lst = [];
        // Include loads the details in the same query. SectionCodes must not be null here, because
        // Contains is called on it.
        List<CloseAttendance> qd = _context.CloseAttendances.Include(p => p.CloseAttendanceDetail).Where(p => search.SectionCodes.Contains(p.SectionCode) && p.Period == search.Month && p.PYear == search.Year).ToList() ?? [];
        // Returns the empty list when nothing is closed, so GetTimeSheets adds no NOT IN clause.
        if (qd.Count == 0) return lst;

        lst = qd.SelectMany(p => p.CloseAttendanceDetail).Select(p => p.EmployeeCode).ToList();
        return lst;
    }
    /// <summary>
    /// Returns only closing headers for the sections and month. Details are not loaded.
    /// </summary>
    public List<CloseAttendance> GetClosedAttendance(SearchTimeSheetModel search)
    {
        return _context.CloseAttendances.Where(p => search.SectionCodes.Contains(p.SectionCode) && p.Period == search.Month && p.PYear == search.Year).ToList() ?? [];
    }
}
