/*
 * Declares get, list, quick paged search, save and remove for work quit types keyed by int id,
 * plus GetNextSerial returning a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IWorkQuitTypesAppService : ILogData
{
	WorkQuitTypesListDto GetById(int id);
	IList<WorkQuitTypesGridDto> GetAll();
	PagingResult<WorkQuitTypesGridDto> GetAllSearch(QuickSearchDto search);
	IList<WorkQuitTypesListDto> GetList();
	int Save(WorkQuitTypesDto model, int? id = null);
	int Remove(int id);
	string GetNextSerial();
}
