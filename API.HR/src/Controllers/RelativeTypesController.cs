/*
 * Serves relative-type reference data over HTTP by calling the injected IRelativeTypesAppService
 * from each action and replying through GetOk. Failures in any action are caught and turned into a
 * response by the shared exception helper. For writes, the DTO's Audit is stamped first, LogData
 * is then placed on the service, and only then is Save or Remove called. Ids are byte, and
 * GetNextSerial returns a suggested serial as a string.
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
    /// وظيفة لإدارة البيانات الأساسية لأنواع الصلة في النظام
    /// </summary>
    public class RelativeTypesController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Each write action assigns this service's LogData property right before the write call;
        /// no other state is kept in the controller.
        /// </summary>
        private readonly IRelativeTypesAppService _appService;

        /// <summary>
        /// The base constructor receives configuration and the integration manager, and this class
        /// keeps only the app service.
        /// </summary>
        public RelativeTypesController(IRelativeTypesAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager) { _appService = appService; }

        /// <summary>
        /// استرجاع بيانات أنواع الصلة للعرض في الجدول
        /// الشرح:
        /// وظيفة تقوم بجلب جميع أنواع الصلة للعرض في صفحات العرض والشاشات الرئيسية
        /// </summary>
        /// <returns>قائمة بيانات أنواع الصلة للعرض في الجدول</returns>
        [DALTATOPermissionAction((int)HRPrivileges.RelativeTypesView)]
        [HttpGet]
        public async Task<IActionResult> GetRelativeTypes()
        {
            // Nothing awaits on success because GetAll is synchronous; the catch holds the only
            // await.
            try
            {
                // The full grid list comes back at once, with no paging, unlike
                // GetRelativeTypesSearch.
                IList<RelativeTypesGridDto> vm = _appService.GetAll();
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                // Every exception type lands here and becomes the helper's response.
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// استرجاع قائمة بيانات أنواع الصلة للقوائم المنسدلة
        /// الشرح:
        /// وظيفة تقوم بجلب قائمة أنواع الصلة مناسبة للاستخدام في القوائم المنسدلة والبحث
        /// </summary>
        /// <returns>قائمة أنواع الصلة للقوائم المنسدلة</returns>
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            // No permission attribute is attached to this action, unlike the grid, detail and
            // write actions.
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
        /// استرجاع بيانات نوع صلة واحد باستخدام المعرف
        /// الشرح:
        /// وظيفة تقوم بجلب بيانات نوع صلة واحد محدد بواسطة المعرف الخاص به
        /// لاستخدامها في صفحات التعديل والعرض التفصيلي
        /// </summary>
        /// <param name="id">معرف نوع الصلة المطلوب جلبه</param>
        /// <returns>بيانات نوع الصلة</returns>
        [DALTATOPermissionAction((int)HRPrivileges.RelativeTypesEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(byte id)
        {
            // The byte parameter limits a bindable route id to 0 through 255; for example, a route
            // value of 300 cannot bind to it.
            try
            {
                // The service's GetById result is sent as is, and this action does not check for a
                // missing record.
                var vm = _appService.GetById(id);
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// تحديث بيانات نوع صلة موجود في النظام
        /// الشرح:
        /// وظيفة لتحديث بيانات نوع صلة موجود في النظام بناءً على المعرف المرسل
        /// تقوم بتسجيل عملية التحديث في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ التحديث
        /// </summary>
        /// <param name="id">معرف نوع الصلة المطلوب تحديثه</param>
        /// <param name="value">البيانات المحدثة لنوع الصلة</param>
        /// <returns>حالة التحديث (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.RelativeTypesEdit, (int)HRPrivileges.RelativeTypesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(byte id, RelativeTypesDto value)
        {
            // Overwrites Audit with a FillOptions.Modify stamp of ActionBy and ActionDate. This
            // runs outside the try, so a failure here is not handled by the catch below.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
               // LogData must be set before Save, because the service receives it as a property
               // rather than as a parameter. Its values come from the base controller's IPAddress,
               // ActionBy, MenuCode, WinUserName and IsAuditingDataEnabled.
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                // The route id is passed next to value and is not copied into it, so the body's
                // id, if present, is not checked against it here.
                _appService.Save(value,id);
                // The response is the submitted DTO carrying its new Audit stamp.
                return GetOk(value);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// إضافة نوع صلة جديد إلى النظام
        /// الشرح:
        /// وظيفة لإضافة نوع صلة جديد إلى النظام عن طريق إضافة بياناته في قاعدة البيانات
        /// تقوم بتسجيل عملية الإضافة في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ الإضافة
        /// </summary>
        /// <param name="value">بيانات نوع الصلة المراد إضافتها</param>
        /// <returns>حالة الإضافة (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.RelativeTypesAdd, (int)HRPrivileges.RelativeTypesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] RelativeTypesDto value)
        {
            // Same ordering as Put, but with FillOptions.Add, and again placed before the try.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                // Post calls the one-argument Save, and Put calls the overload that also takes the
                // route id.
                _appService.Save(value);
                // Returns value as left after Save; a generated key shows up only if the service
                // sets it on value.
                return GetOk(value);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// حذف نوع صلة من النظام
        /// الشرح:
        /// وظيفة لحذف نوع صلة من النظام بناءً على المعرف المرسل
        /// تقوم بتسجيل عملية الحذف في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ الحذف
        /// </summary>
        /// <param name="id">معرف نوع الصلة المطلوب حذفه</param>
        /// <returns>حالة الحذف (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.RelativeTypesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(byte id)
        {          
            try
            {
               // Delete stamps no Audit, so LogData alone gives Remove the caller's details.
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The body is the HttpStatusCode.OK enum value, not the removed entity.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// البحث في بيانات أنواع الصلة باستخدام معايير متعددة
        /// الشرح:
        /// وظيفة للبحث في بيانات أنواع الصلة بناءً على معايير متعددة مع دعم الترقيم الصفحي
        /// </summary>
        /// <param name="search">معايير البحث مع معلومات الترقيم</param>
        /// <returns>نتائج البحث مع معلومات الترقيم</returns>
        [DALTATOPermissionAction((int)HRPrivileges.RelativeTypesView)]
        [HttpPost]
        [Route("GetRelativeTypesSearch")]
        public async Task<IActionResult> GetRelativeTypesSearch(QuickSearchDto search)
        {
            try
            {
                // The search criteria go straight to GetAllSearch, which produces the
                // PagingResult.
                PagingResult<RelativeTypesGridDto> vm = _appService.GetAllSearch(search);
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// الحصول على التسلسل التالي لنوع الصلة
        /// </summary>
        /// <returns>التسلسل التالي لنوع الصلة</returns>
        [HttpGet]
        [Route("GetRelativeTypeNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // This action has no permission attribute, and its route reads
                // GetRelativeTypeNextSerial, in the singular. The suggested serial is a string,
                // and the action does not hold or reserve it.
                string vm = _appService.GetNextSerial();
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

    }
}
