/*
 * Serves promotion-reason reference data over HTTP through the injected
 * IPromotionReasonAppService. Every action wraps its service call in try/catch, answers through
 * GetOk and routes failures to the shared exception helper. Put and Post stamp the DTO's Audit,
 * then set LogData on the service before calling Save, and Delete sets LogData before Remove. Ids
 * are byte, so route ids can only bind in the range 0 to 255.
 */
using SharedKernel.Global.Filters;
using Microsoft.AspNetCore.Mvc;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Dto;
using SharedKernel.Global;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using BLL.HR._IAppServices;
using Models.HR;
using DAL.HR;
using Microsoft.Extensions.Configuration;

namespace API.HR.Controllers
{
    /// <summary>
    /// وظيفة لإدارة البيانات الأساسية لأسباب الترقية في النظام
    /// </summary>
    public class PromotionReasonController : DALTATOControllerBaseController
    {
        /// <summary>
        /// All actions call this service, and each write action sets its LogData property just
        /// before the write call.
        /// </summary>
        private readonly IPromotionReasonAppService _appService;

        /// <summary>
        /// Only the app service is stored here; configuration and the integration manager go to the
        /// base controller.
        /// </summary>
        public PromotionReasonController(IPromotionReasonAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager) { _appService = appService; }

        /// <summary>
        /// استرجاع بيانات أسباب الترقية للعرض في الجدول
        /// الشرح:
        /// وظيفة تقوم بجلب جميع أسباب الترقية للعرض في صفحات العرض والشاشات الرئيسية
        /// </summary>
        /// <returns>قائمة بيانات أسباب الترقية للعرض في الجدول</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PromotionReasonView)]
        [HttpGet]
        public async Task<IActionResult> GetPromotionReason()
        {
            // The service work is synchronous, and await appears only in the catch.
            try
            {
                // The unpaged list is typed as PromotionReasonListDto, while the paged search
                // below returns PromotionReasonGridDto, so the two endpoints return different
                // shapes.
                IList<PromotionReasonListDto> vm = _appService.GetAll();
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                // Catching Exception sends every failure, of any type, to the shared helper's
                // response.
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// استرجاع قائمة بيانات أسباب الترقية للقوائم المنسدلة
        /// الشرح:
        /// وظيفة تقوم بجلب قائمة أسباب الترقية مناسبة للاستخدام في القوائم المنسدلة والبحث
        /// </summary>
        /// <returns>قائمة أسباب الترقية للقوائم المنسدلة</returns>
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetPromotionReasonList()
        {
            // This action has no permission attribute, and its name, GetPromotionReasonList,
            // differs from the GetList used by the sibling controllers.
            try
            {
                var vm = _appService.GetList();
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// استرجاع بيانات سبب ترقية واحد باستخدام المعرف
        /// الشرح:
        /// وظيفة تقوم بجلب بيانات سبب ترقية واحد محدد بواسطة المعرف الخاص به
        /// لاستخدامها في صفحات التعديل والعرض التفصيلي
        /// </summary>
        /// <param name="id">معرف سبب الترقية المطلوب جلبه</param>
        /// <returns>بيانات سبب الترقية</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PromotionReasonEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            // A byte id can only be 0 to 255, so a larger route value cannot bind to this
            // parameter.
            try
            {
                // The DTO from GetById goes to GetOk as returned; the service decides the
                // not-found behaviour.
                var vm = _appService.GetById(id);
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// تحديث بيانات سبب ترقية موجود في النظام
        /// الشرح:
        /// وظيفة لتحديث بيانات سبب ترقية موجود في النظام بناءً على المعرف المرسل
        /// تقوم بتسجيل عملية التحديث في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ التحديث
        /// </summary>
        /// <param name="id">معرف سبب الترقية المطلوب تحديثه</param>
        /// <param name="value">البيانات المحدثة لسبب الترقية</param>
        /// <returns>حالة التحديث (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PromotionReasonEdit, (int)HRPrivileges.PromotionReasonSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, PromotionReasonDto value)
        {
            // Audit is replaced with a FillOptions.Modify stamp from ActionBy and ActionDate.
            // Because this sits before the try, an exception here skips the helper.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
               // The log context is set on the service before Save, since Save takes no log
               // argument. MenuCode and WinUserName come from the base controller as they are.
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                // The route id goes to Save separately, and value's own id, if any, is left
                // untouched here.
                _appService.Save(value,id);
                // Echoes the request DTO, including the stamp just set, rather than reading the
                // record back.
                return GetOk(value);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// إضافة سبب ترقية جديد إلى النظام
        /// الشرح:
        /// وظيفة لإضافة سبب ترقية جديد إلى النظام عن طريق إضافة بياناته في قاعدة البيانات
        /// تقوم بتسجيل عملية الإضافة في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ الإضافة
        /// </summary>
        /// <param name="value">بيانات سبب الترقية المراد إضافتها</param>
        /// <returns>حالة الإضافة (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PromotionReasonAdd, (int)HRPrivileges.PromotionReasonSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] PromotionReasonDto value)
        {
            // FillOptions.Add marks the stamp as a creation, and like Put it is set outside the
            // try.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                // The one-argument Save is used here, and the two-argument form with an id is used
                // in Put.
                _appService.Save(value);
                // Returns value after Save; any key the service assigns appears only if the
                // service writes it back.
                return GetOk(value);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// حذف سبب ترقية من النظام
        /// الشرح:
        /// وظيفة لحذف سبب ترقية من النظام بناءً على المعرف المرسل
        /// تقوم بتسجيل عملية الحذف في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ الحذف
        /// </summary>
        /// <param name="id">معرف سبب الترقية المطلوب حذفه</param>
        /// <returns>حالة الحذف (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PromotionReasonDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {          
            try
            {
               // No Audit is set for deletion, so the LogData assigned here is the only record of
               // the caller given to Remove.
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Returns the HttpStatusCode.OK value as the body, not the deleted item.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// البحث في بيانات أسباب الترقية باستخدام معايير متعددة
        /// الشرح:
        /// وظيفة للبحث في بيانات أسباب الترقية بناءً على معايير متعددة مع دعم الترقيم الصفحي
        /// </summary>
        /// <param name="search">معايير البحث مع معلومات الترقيم</param>
        /// <returns>نتائج البحث مع معلومات الترقيم</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PromotionReasonView)]
        [HttpPost]
        [Route("GetPromotionReasonSearch")]
        public async Task<IActionResult> GetPromotionReasonSearch(QuickSearchDto search)
        {
            try
            {
                // Paging and matching are delegated to GetAllSearch, and the controller passes
                // search through unchanged.
                PagingResult<PromotionReasonGridDto> vm = _appService.GetAllSearch(search);
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
