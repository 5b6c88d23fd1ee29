/*
 * Serves penalty-category reference data over HTTP by passing each action to the injected
 * IPenaltyCategoriesAppService and wrapping the result with GetOk from the base controller. Every
 * action runs its service call inside try/catch and awaits the response that the shared exception
 * helper builds from any exception. Write actions run in a fixed order: stamp the DTO's Audit with
 * the acting user and time, set LogData on the service, then call Save or Remove. Ids are int
 * here, while the sibling controllers use byte.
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
    /// وظيفة لإدارة البيانات الأساسية لفئات العقوبات في النظام
    /// </summary>
    public class PenaltyCategoriesController : DALTATOControllerBaseController
    {
        /// <summary>
        /// Every action delegates to this service. Write actions set its LogData property before
        /// each call, so Save or Remove sees whatever value the current action last assigned.
        /// </summary>
        private readonly IPenaltyCategoriesAppService _appService;

        /// <summary>
        /// Configuration and the integration manager go only to the base constructor; the app
        /// service is the only dependency this class keeps.
        /// </summary>
        public PenaltyCategoriesController(IPenaltyCategoriesAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager) { _appService = appService; }

        /// <summary>
        /// استرجاع بيانات فئات العقوبات للعرض في الجدول
        /// الشرح:
        /// وظيفة تقوم بجلب جميع فئات العقوبات للعرض في صفحات العرض والشاشات الرئيسية
        /// </summary>
        /// <returns>قائمة بيانات فئات العقوبات للعرض في الجدول</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PenaltyCategoriesView)]
        [HttpGet]
        public async Task<IActionResult> GetPenaltyCategories()
        {
            // The service call is synchronous and the only await is in the catch, so a successful
            // request completes without yielding.
            try
            {
                // GetAll returns the whole list in one response with no paging, unlike
                // GetPenaltyCategoriesSearch, which returns a PagingResult.
                IList<PenaltyCategoriesGridDto> vm = _appService.GetAll();
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                // The catch takes every exception type, so a service failure becomes the helper's
                // response instead of reaching the framework.
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// استرجاع قائمة بيانات فئات العقوبات للقوائم المنسدلة
        /// الشرح:
        /// وظيفة تقوم بجلب قائمة فئات العقوبات مناسبة للاستخدام في القوائم المنسدلة والبحث
        /// </summary>
        /// <returns>قائمة فئات العقوبات للقوائم المنسدلة</returns>
        [HttpGet]
        [Route("GetList")]
        public async Task<IActionResult> GetList()
        {
            // This action has no permission attribute, unlike the grid, detail and write actions
            // in this controller.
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
        /// استرجاع بيانات فئة عقوبة واحدة باستخدام المعرف
        /// الشرح:
        /// وظيفة تقوم بجلب بيانات فئة عقوبة واحدة محددة بواسطة المعرف الخاص بها
        /// لاستخدامها في صفحات التعديل والعرض التفصيلي
        /// </summary>
        /// <param name="id">معرف فئة العقوبة المطلوب جلبها</param>
        /// <returns>بيانات فئة العقوبة</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PenaltyCategoriesEdit)]
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                // GetById's result goes to GetOk unchanged; what an unknown id produces is decided
                // by the service, not here.
                var vm = _appService.GetById(id);
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// تحديث بيانات فئة عقوبة موجودة في النظام
        /// الشرح:
        /// وظيفة لتحديث بيانات فئة عقوبة موجودة في النظام بناءً على المعرف المرسل
        /// تقوم بتسجيل عملية التحديث في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ التحديث
        /// </summary>
        /// <param name="id">معرف فئة العقوبة المطلوب تحديثها</param>
        /// <param name="value">البيانات المحدثة لفئة العقوبة</param>
        /// <returns>حالة التحديث (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PenaltyCategoriesEdit, (int)HRPrivileges.PenaltyCategoriesSave)]
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, PenaltyCategoriesDto value)
        {
            // FillOptions.Modify stamps ActionBy and ActionDate and replaces any Audit the client
            // sent. This runs before the try, so a failure here does not go through the exception
            // helper.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Modify);
            try
            {
               // LogData has to be assigned before Save because it reaches the service as a
               // property, not as an argument. It bundles IPAddress, ActionBy, MenuCode,
               // WinUserName and IsAuditingDataEnabled from the base controller.
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                // The route id is passed beside the body and is never written into value, so this
                // method does not compare it with any id inside the body.
                _appService.Save(value,id);
                // Returns the submitted DTO with its new Audit stamp, not a fresh read of the
                // stored row.
                return GetOk(value);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// إضافة فئة عقوبة جديدة إلى النظام
        /// الشرح:
        /// وظيفة لإضافة فئة عقوبة جديدة إلى النظام عن طريق إضافة بياناتها في قاعدة البيانات
        /// تقوم بتسجيل عملية الإضافة في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ الإضافة
        /// </summary>
        /// <param name="value">بيانات فئة العقوبة المراد إضافتها</param>
        /// <returns>حالة الإضافة (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PenaltyCategoriesAdd, (int)HRPrivileges.PenaltyCategoriesSave)]
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] PenaltyCategoriesDto value)
        {
            // Same stamping as Put, but with FillOptions.Add, and it also runs before the try.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, FillOptions.Add);
            try
            {
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                // Post uses the one-argument Save, while Put uses the two-argument overload that
                // takes the route id.
                _appService.Save(value);
                // Returns value as it is after Save; whether it then holds a generated id depends
                // on the service.
                return GetOk(value);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// حذف فئة عقوبة من النظام
        /// الشرح:
        /// وظيفة لحذف فئة عقوبة من النظام بناءً على المعرف المرسل
        /// تقوم بتسجيل عملية الحذف في سجل السجلات (AuditTrail) باسم المستخدم وتاريخ الحذف
        /// </summary>
        /// <param name="id">معرف فئة العقوبة المطلوب حذفها</param>
        /// <returns>حالة الحذف (نجاح أو فشل)</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PenaltyCategoriesDelete)]
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {          
            try
            {
               // Delete stamps no Audit, so LogData is the only user context the service has
               // before Remove.
               _appService.LogData =  LogData.CreateLogData(IPAddress, ActionBy, MenuCode
                                                           , WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // The payload is the HttpStatusCode.OK enum value, not the removed record.
                return GetOk(System.Net.HttpStatusCode.OK);
            }
            catch (Exception ex)
            {               
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// البحث في بيانات فئات العقوبات باستخدام معايير متعددة
        /// الشرح:
        /// وظيفة للبحث في بيانات فئات العقوبات بناءً على معايير متعددة مع دعم الترقيم الصفحي
        /// </summary>
        /// <param name="search">معايير البحث مع معلومات الترقيم</param>
        /// <returns>نتائج البحث مع معلومات الترقيم</returns>
        [DALTATOPermissionAction((int)HRPrivileges.PenaltyCategoriesView)]
        [HttpPost]
        [Route("GetPenaltyCategoriesSearch")]
        public async Task<IActionResult> GetPenaltyCategoriesSearch(QuickSearchDto search)
        {
            try
            {
                // The QuickSearchDto criteria reach GetAllSearch unchanged, so filtering and page
                // size are decided there.
                PagingResult<PenaltyCategoriesGridDto> vm = _appService.GetAllSearch(search);
                return GetOk(vm);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }

        /// <summary>
        /// الحصول على التسلسل التالي لفئة العقوبة
        /// </summary>
        /// <returns>التسلسل التالي لفئة العقوبة</returns>
        [HttpGet]
        [Route("GetPenaltyCategoriesNextSerial")]
        public async Task<IActionResult> GetNextSerial()
        {
            try
            {
                // This action has no permission attribute. The serial is returned as a string
                // suggestion, and nothing in this action reserves it.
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
