/*
 * Declares the Basis contract: get by id, a full grid, a paged search, save with an optional id,
 * remove, an integer next serial, and two list variants.
 */
using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices
{
    public interface IBasisAppService : ILogData
    {
        BasisDto GetById(int id);
        IList<BasisGridDto> GetAll();
        PagingResult<BasisGridDto> GetAllSearch(BasisSearchDto search);

        int Save(BasisSaveDto model, int? id = null);

        int Remove(int id);

        int GetNextSerial();

        IList<BasisListDto> GetList();
        IList<BasisListDto> GetListEmployeeProfile();
    }
}
