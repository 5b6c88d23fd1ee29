/*
 * Serves religion reference data over HTTP by passing each action to the injected
 * IReligionAppService and wrapping results with GetOk. A try/catch in every action sends any
 * exception to the shared exception helper and awaits its response. Writes stamp the DTO's Audit,
 * then assign LogData on the service, then call Save or Remove, in that order. Ids are byte, so
 * route ids above 255 cannot bind.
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
    /// وظيفة لإدارة البيانات الأساسية للديانات في النظام
    /// </summary>
    public class ReligionController : DALTATOControllerBaseController
    {
        /// <summary>
        /// The single service behind every action; LogData is set on it before each Save or Remove
        /// call.
        /// </summary>
        private readonly IReligionAppService _appService;

        /// <summary>
        /// Configuration and the integration manager are used only by the base constructor.
        /// </summary>
        public ReligionController(IReligionAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager) { _appService = appService; }

        /// <summary>
        /// استرجاع بيانات الديانات للعرض في الجدول
        /// الشرح:
        /// وظيفة تقوم بجلب جميع الديانات للعرض في صفحات العرض والشاشات الرئيسية
        /// </summary>
        /// <returns>قائمة بيانات الديانات للعرض في الجدول</returns>
        [DALTATOPermissionAction((int)HRPrivileges.ReligionView)]
        [HttpGet]
        public async Task<IActionResult> GetReligions()
        {
            // The service call does not await, so the catch holds the method's only await.
            try
            {
                // Returns every religion as grid rows in one unpaged response, and
                // GetReligionsSearch is the paged alternative.
                IList<ReligionGridDto> vm = _appService.GetAll();
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                // All exception types are caught, so the client receives the helper's response
                // rather than an unhandled error.
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// استرجاع قائمة بيانات الديانات للقوائم المنسدلة
        /// الشرح:
        /// وظيفة تقوم بجلب قائمة الديانات مناسبة للاستخدام في القوائم المنسدلة والبحث
        /// </summary>
        /// <returns>قائمة الديانات للقوائم المنسدلة</returns>
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            // Unlike the other actions, this one declares no permission attribute.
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
        /// استرجاع بيانات ديانة واحدة باستخدام المعرف
        /// الشرح:
        /// وظيفة تقوم بجلب بيانات ديانة واحدة محددة بواسطة المعرف الخاص بها
        /// لاستخدامها في صفحات التعديل والعرض التفصيلي
        /// </summary>
        /// <param name="id">معرف الديانة المطلوب جلبها</param>
        /// <returns>بيانات الديانة</returns>
        [DALTATOPermissionAction((int)HRPrivileges.ReligionEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            // The byte id allows only 0 to 255 from the route.
            try
            {
                // The item from GetById goes to GetOk unchanged, and any not-found handling
                // belongs to the service.
                var vm = _appService.GetById(id);
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// تحديث بيانات ديانة موجودة في النظام
        /// الشرح:
        /// وظيفة لتحديث بيانات ديانة موجودة في النظام بناءً على المعرف المرسل
        /// تقوم بتسجيل عملية التحديث في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ التحديث
        /// </summary>
        /// <param name="id">معرف الديانة المطلوب تحديثها</param>
        /// <param name="value">البيانات المحدثة للديانة</param>
        /// <returns>حالة التحديث (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.ReligionEdit, (int)HRPrivileges.ReligionSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, ReligionDto value)
        {
            // Replaces Audit with a FillOptions.Modify stamp. This happens before the try, so an
            // exception here bypasses the exception helper.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
               // LogData is a property on the service, not a Save argument, so it must be in place
               // before Save runs.
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                // The id from the route is given to Save beside value and is never written into
                // value by this action.
                _appService.Save(value,id);
                // Echoes value with its new stamp rather than a stored copy.
                return GetOk(value);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// إضافة ديانة جديدة إلى النظام
        /// الشرح:
        /// وظيفة لإضافة ديانة جديدة إلى النظام عن طريق إضافة بياناتها في قاعدة البيانات
        /// تقوم بتسجيل عملية الإضافة في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ الإضافة
        /// </summary>
        /// <param name="value">بيانات الديانة المراد إضافتها</param>
        /// <returns>حالة الإضافة (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.ReligionAdd, (int)HRPrivileges.ReligionSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] ReligionDto value)
        {
            // FillOptions.Add is used here instead of Modify; the assignment again sits outside
            // the try.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                // Uses the one-argument Save, while Put passes the route id as a second argument.
                _appService.Save(value);
                // Whatever Save leaves on value is what the client gets back.
                return GetOk(value);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// حذف ديانة من النظام
        /// الشرح:
        /// وظيفة لحذف ديانة من النظام بناءً على المعرف المرسل
        /// تقوم بتسجيل عملية الحذف في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ الحذف
        /// </summary>
        /// <param name="id">معرف الديانة المطلوب حذفها</param>
        /// <returns>حالة الحذف (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.ReligionDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {          
            try
            {
               // No Audit is stamped on delete, so LogData is the only caller information Remove
               // receives.
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The body is HttpStatusCode.OK itself, not the removed religion.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// البحث في بيانات الديانات باستخدام معايير متعددة
        /// الشرح:
        /// وظيفة للبحث في بيانات الديانات بناءً على معايير متعددة مع دعم الترقيم الصفحي
        /// </summary>
        /// <param name="search">معايير البحث مع معلومات الترقيم</param>
        /// <returns>نتائج البحث مع معلومات الترقيم</returns>
        [DALTATOPermissionAction((int)HRPrivileges.ReligionView)]
        [HttpPost]
        [Route("GetReligionsSearch")]
        public async Task<IActionResult> GetReligionsSearch(QuickSearchDto search)
        {
            try
            {
                // The criteria pass unchanged to GetAllSearch, which decides the filtering and the
                // page.
                PagingResult<ReligionGridDto> vm = _appService.GetAllSearch(search);
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
