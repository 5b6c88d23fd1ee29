/*
 * Declares get, list, quick paged search, save and remove for resignation reasons keyed by byte
 * id; GetById returns the same ResignationReasonSaveDto that Save accepts.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IResignationReasonAppService : ILogData
{
    ResignationReasonSaveDto GetById(byte id);
    IList<ResignationReasonGridDto> GetAll();
    PagingResult<ResignationReasonGridDto> GetAllSearch(QuickSearchDto search);
    IList<ResignationReasonListDto> GetList();
    int Save(ResignationReasonSaveDto model, byte? id = null);
    int Remove(byte id);
    string GetNextSerial();
}
