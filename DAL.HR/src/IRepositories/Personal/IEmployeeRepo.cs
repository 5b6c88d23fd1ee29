/*
 * Declares employee data access: writes, reads by one id or a list of ids, search by
 * SearchEmployeeModel, the next file number and per-employee salary details. The unit of work
 * exposes it over Employee as EmployeeRepo.
 */
using DAL.HR.Entities;
using DAL.HR.Model;

namespace DAL.HR.IRepositories.Personal
{
    public interface IEmployeeRepo<T> : IDisposable
    {
        void Add(T entity);
        void Edit(T entity);
        void UpdateEmployee(T entity);
        List<T> GetAll();
        IQueryable<T> GetAllQueryable();
        T GetById(int id);
        List<T> GetByIds(List<int> ids);
        void Remove(T entity);
        IQueryable<T> GetEmployeeSearch(SearchEmployeeModel search);
        int GetNextFileNumber();
        IQueryable<SalaryDetail> GetSalaryDetails(int employeeCode);
        bool CheckEmployeeHaveAnyInResultNetClosingYear(int employeeCode);
    }
}
