/*
 * Permission codes for the HR module, with one enum member per screen action and an explicit
 * integer value for each. Most features get a block of five codes (View, Add, Edit, Delete, Save)
 * on consecutive numbers, and neighbouring blocks usually leave one number free between them.
 * Every value is written out, so reordering or inserting members never shifts an existing code;
 * only editing a number changes one. No two members share a value, so converting a number back to
 * a name always gives exactly one member.
 */
namespace DAL.HR;

/// <summary>
/// The underlying type is the default int, so the codes in the 13000s and 25000s fit as they are.
/// </summary>
public enum HRPrivileges
{
    /// <summary>
    /// This block runs Add, Edit, Delete, Save from 4002 to 4005 and puts View last at 4006, so a
    /// block's lowest code is not always its View code.
    /// </summary>
    EmployeeDelegationAdd = 4002,
    EmployeeDelegationEdit = 4003,
    EmployeeDelegationDelete = 4004,
    EmployeeDelegationSave = 4005,
    EmployeeDelegationView = 4006,

    /// <summary>
    /// These are single codes rather than a block. The value 4023 sits apart from 4008 and 4009,
    /// between the holidays map block (4018-4022) and the guest block (4025-4029).
    /// </summary>
    EmployeesView = 4008,
    AddEmployeeImage = 4009,
    AppointEmployeeInternalTrainer = 4023,

    /// <summary>
    /// Employee group codes use the 2227-2231 range, well below the 4000s that most other HR
    /// screens use.
    /// </summary>
    EmployeeGroupView = 2227,
    EmployeeGroupAdd = 2228,
    EmployeeGroupEdit = 2229,
    EmployeeGroupDelete = 2230,
    EmployeeGroupSave = 2231,

    /// <summary>
    /// The number 2233 is skipped between the add-from-group code and the three
    /// update-employee-data codes, which do not form a five-code block.
    /// </summary>
    EmployeesFromAddGroup = 2232,
    UpdateEmployeeData = 2234,
    ViewUpdateEmployeeData = 2235,
    SaveUpdateEmployeeData = 2236,

    #region 19/4/2021
    /// <summary>
    /// Reference-data blocks start here, each in the order View, Add, Edit, Delete, Save. For
    /// example, Religion View is 4011, Religion Save is 4015, and the next block starts at 4018.
    /// </summary>
    ReligionView = 4011,
    ReligionAdd = 4012,
    ReligionEdit = 4013,
    ReligionDelete = 4014,
    ReligionSave = 4015,

    HolidaysMapView = 4018,
    HolidaysMapAdd = 4019,
    HolidaysMapEdit = 4020,
    HolidaysMapDelete = 4021,
    HolidaysMapSave = 4022,

    GuestView = 4025,
    GuestAdd = 4026,
    GuestEdit = 4027,
    GuestDelete = 4028,
    GuestSave = 4029,

    PenaltyCategoriesView = 4031,
    PenaltyCategoriesAdd = 4032,
    PenaltyCategoriesEdit = 4033,
    PenaltyCategoriesDelete = 4034,
    PenaltyCategoriesSave = 4035,

    PenaltiesListView = 4037,
    PenaltiesListAdd = 4038,
    PenaltiesListEdit = 4039,
    PenaltiesListDelete = 4040,
    PenaltiesListSave = 4041,

    BusDirectionsView = 4043,
    BusDirectionsAdd = 4044,
    BusDirectionsEdit = 4045,
    BusDirectionsDelete = 4046,
    BusDirectionsSave = 4047,

    CitiesView = 4049,
    CitiesAdd = 4050,
    CitiesEdit = 4051,
    CitiesDelete = 4052,
    CitiesSave = 4053,

    ContractGroupView = 4055,
    ContractGroupAdd = 4056,
    ContractGroupEdit = 4057,
    ContractGroupDelete = 4058,
    ContractGroupSave = 4059,

    ContractView = 4061,
    ContractAdd = 4062,
    ContractEdit = 4063,
    ContractDelete = 4064,
    ContractSave = 4065,

    /// <summary>
    /// Declaration order does not follow numeric order here. The health ID type codes are
    /// 4189-4193, while the blocks around them are in the 4060s and 4070s, so to find a free
    /// number, scan every value rather than only the neighbours.
    /// </summary>
    HealthIDTypeView = 4189,
    HealthIDTypeAdd = 4190,
    HealthIDTypeEdit = 4191,
    HealthIDTypeDelete = 4192,
    HealthIDTypeSave = 4193,

    InsurerTypeView = 4073,
    InsurerTypeAdd = 4074,
    InsurerTypeEdit = 4075,
    InsurerTypeDelete = 4076,
    InsurerTypeSave = 4077,

    HealthInsuranceTypeView = 4079,
    HealthInsuranceTypeAdd = 4080,
    HealthInsuranceTypeEdit = 4081,
    HealthInsuranceTypeDelete = 4082,
    HealthInsuranceTypeSave = 4083,

    DocumentsTypesView = 4085,
    DocumentsTypesAdd = 4086,
    DocumentsTypesEdit = 4087,
    DocumentsTypesDelete = 4088,
    DocumentsTypesSave = 4089,

    InvestigationRelatedTypeView = 4091,
    InvestigationRelatedTypeAdd = 4092,
    InvestigationRelatedTypeEdit = 4093,
    InvestigationRelatedTypeDelete = 4094,
    InvestigationRelatedTypeSave = 4095,

    MilitaryView = 4103,
    MilitaryAdd = 4104,
    MilitaryEdit = 4105,
    MilitaryDelete = 4106,
    MilitarySave = 4107,

    /// <summary>
    /// The promotion reason codes (4097-4101) are listed after Military (4103-4107), although their
    /// numbers are lower.
    /// </summary>
    PromotionReasonView = 4097,
    PromotionReasonAdd = 4098,
    PromotionReasonEdit = 4099,
    PromotionReasonDelete = 4100,
    PromotionReasonSave = 4101,

    NationalityView = 4109,
    NationalityAdd = 4110,
    NationalityEdit = 4111,
    NationalityDelete = 4112,
    NationalitySave = 4113,

    RestaurantView = 4115,
    RestaurantAdd = 4116,
    RestaurantEdit = 4117,
    RestaurantDelete = 4118,
    RestaurantSave = 4119,

    WorkQuitTypesView = 4127,
    WorkQuitTypesAdd = 4128,
    WorkQuitTypesEdit = 4129,
    WorkQuitTypesDelete = 4130,
    WorkQuitTypesSave = 4131,

    RelativeTypesView = 4133,
    RelativeTypesAdd = 4134,
    RelativeTypesEdit = 4135,
    RelativeTypesDelete = 4136,
    RelativeTypesSave = 4137,

    /// <summary>
    /// The medical type codes (4121-4125) fill the gap between Restaurant (4115-4119) and work quit
    /// types (4127-4131), although they are declared after both.
    /// </summary>
    MedicalTypeView = 4121,
    MedicalTypeAdd = 4122,
    MedicalTypeEdit = 4123,
    MedicalTypeDelete = 4124,
    MedicalTypeSave = 4125,

    FineSpecializationView = 4183,
    FineSpecializationAdd = 4184,
    FineSpecializationEdit = 4185,
    FineSpecializationDelete = 4186,
    FineSpecializationSave = 4187,

    FacultyView = 4139,
    FacultyAdd = 4140,
    FacultyEdit = 4141,
    FacultyDelete = 4142,
    FacultySave = 4143,

    LanguagesView = 4153,
    LanguagesAdd = 4154,
    LanguagesEdit = 4155,
    LanguagesDelete = 4156,
    LanguagesSave = 4157,

    SpecializationsView = 4165,
    SpecializationsAdd = 4166,
    SpecializationsEdit = 4167,
    SpecializationsDelete = 4168,
    SpecializationsSave = 4169,

    UniversitiesView = 4171,
    UniversitiesAdd = 4172,
    UniversitiesEdit = 4173,
    UniversitiesDelete = 4174,
    UniversitiesSave = 4175,

    GradesView = 4177,
    GradesAdd = 4178,
    GradesEdit = 4179,
    GradesDelete = 4180,
    GradesSave = 4181,

    QualificationView = 4159,
    QualificationAdd = 4160,
    QualificationEdit = 4161,
    QualificationDelete = 4162,
    QualificationSave = 4163,

    VacationTypeView = 4195,
    VacationTypeAdd = 4196,
    VacationTypeEdit = 4197,
    VacationTypeDelete = 4198,
    VacationTypeSave = 4199,

    /// <summary>
    /// The codes jump from the 4190s to 4307 here. The 4201-4205 block that lies between them
    /// numerically is declared further down.
    /// </summary>
    InsuranceTypeView = 4307,
    InsuranceTypeAdd = 4308,
    InsuranceTypeEdit = 4309,
    InsuranceTypeDelete = 4310,
    InsuranceTypeSave = 4311,

    PromotionView = 4334,
    PromotionAdd = 4335,
    PromotionEdit = 4336,
    PromotionDelete = 4337,
    PromotionSave = 4338,

    ChangeDepartmentStatusView = 4370,
    ChangeDepartmentStatusAdd = 4371,
    ChangeDepartmentStatusEdit = 4372,
    ChangeDepartmentStatusDelete = 4373,
    ChangeDepartmentStatusSave = 4374,

    EmployeeHealthIDCardView = 4388,
    EmployeeHealthIDCardAdd = 4389,
    EmployeeHealthIDCardEdit = 4390,
    EmployeeHealthIDCardDelete = 4391,
    EmployeeHealthIDCardSave = 4392,

    EmployeeCriminalInvestigationView = 4402,
    EmployeeCriminalInvestigationAdd = 4403,
    EmployeeCriminalInvestigationEdit = 4404,
    EmployeeCriminalInvestigationDelete = 4405,
    EmployeeCriminalInvestigationSave = 4406,

    ContractsRenewalView = 4376,
    ContractsRenewalAdd = 4377,
    ContractsRenewalEdit = 4378,
    ContractsRenewalDelete = 4379,
    ContractsRenewalSave = 4380,

    /// <summary>
    /// These are two single codes, 4393 and 4394, directly after the health ID card Save code
    /// (4392).
    /// </summary>
    SelectAllContractDocumentationSave = 4393,
    SaveContractDocumentation = 4394,

    /// <summary>
    /// The bank account type through bank blocks use the 25003-25061 range. They keep the five-code
    /// pattern with one free number between blocks, for example 25007 and then 25009.
    /// </summary>
    BankAccountTypeView = 25003,
    BankAccountTypeAdd = 25004,
    BankAccountTypeEdit = 25005,
    BankAccountTypeDelete = 25006,
    BankAccountTypeSave = 25007,

    BonusTypeView = 25009,
    BonusTypeAdd = 25010,
    BonusTypeEdit = 25011,
    BonusTypeDelete = 25012,
    BonusTypeSave = 25013,

    BonusGiftView = 25015,
    BonusGiftAdd = 25016,
    BonusGiftEdit = 25017,
    BonusGiftDelete = 25018,
    BonusGiftSave = 25019,

    InstallmentTypeView = 25021,
    InstallmentTypeAdd = 25022,
    InstallmentTypeEdit = 25023,
    InstallmentTypeDelete = 25024,
    InstallmentTypeSave = 25025,

    MaritalStatusView = 25027,
    MaritalStatusAdd = 25028,
    MaritalStatusEdit = 25029,
    MaritalStatusDelete = 25030,
    MaritalStatusSave = 25031,

    PayrollGroupView = 25033,
    PayrollGroupAdd = 25034,
    PayrollGroupEdit = 25035,
    PayrollGroupDelete = 25036,
    PayrollGroupSave = 25037,

    CurrencyView = 25039,
    CurrencyAdd = 25040,
    CurrencyEdit = 25041,
    CurrencyDelete = 25042,
    CurrencySave = 25043,

    PensionView = 25045,
    PensionAdd = 25046,
    PensionEdit = 25047,
    PensionDelete = 25048,
    PensionSave = 25049,

    TaxSheetView = 25051,
    TaxSheetAdd = 25052,
    TaxSheetEdit = 25053,
    TaxSheetDelete = 25054,
    TaxSheetSave = 25055,

    BankView = 25057,
    BankAdd = 25058,
    BankEdit = 25059,
    BankDelete = 25060,
    BankSave = 25061,

    /// <summary>
    /// Basis returns to the 4000s at 4408-4412, just after the criminal investigation block ends at
    /// 4406.
    /// </summary>
    BasisView = 4408,
    BasisAdd = 4409,
    BasisEdit = 4410,
    BasisDelete = 4411,
    BasisSave = 4412,

    /// <summary>
    /// Attendance codes use the 13000s and do not form five-code blocks. The sheet has View, Save
    /// and Close at 13068-13070.
    /// </summary>
    AttendanceSheetView = 13068,
    AttendanceSheetSave = 13069,
    AttendanceSheetClose = 13070,

    /// <summary>
    /// The modify-attendance codes (13075-13076) are declared before the reopen codes
    /// (13072-13073), although they are numerically higher. The numbers 13071 and 13074 stay free.
    /// </summary>
    PrivilegeModifyAttendanceView = 13075,
    PrivilegeModifyAttendanceSave = 13076,

    ReOpenAttendanceView = 13072,
    ReOpenAttendanceSave = 13073,

    #endregion

    #region 20/4/2021

    /// <summary>
    /// The vacation calculation methods take 4201-4205, numerically right after vacation type's
    /// 4195-4199, but they are declared in this later region.
    /// </summary>
    VacationCalculationMethodsView = 4201,
    VacationCalculationMethodsAdd = 4202,
    VacationCalculationMethodsEdit = 4203,
    VacationCalculationMethodsDelete = 4204,
    VacationCalculationMethodsSave = 4205,

    PenaltiesView = 4316,
    PenaltiesAdd = 4317,
    PenaltiesEdit = 4318,
    PenaltiesDelete = 4319,
    PenaltiesSave = 4320,

    LeaveTransactionView = 4322,
    LeaveTransactionAdd = 4323,
    LeaveTransactionEdit = 4324,
    LeaveTransactionDelete = 4325,
    LeaveTransactionSave = 4326,

    /// <summary>
    /// In this block Delete is 4332 and Save is 4331, so codes within a block do not always rise in
    /// declaration order. Read the value, not the position.
    /// </summary>
    EmployeeResignationView = 4328,
    EmployeeResignationAdd = 4329,
    EmployeeResignationEdit = 4330,
    EmployeeResignationDelete = 4332,
    EmployeeResignationSave = 4331,

    KeepingTypeView = 4340,
    KeepingTypeAdd = 4341,
    KeepingTypeEdit = 4342,
    KeepingTypeDelete = 4343,
    KeepingTypeSave = 4344,

    ResignationReasonView = 4352,
    ResignationReasonAdd = 4353,
    ResignationReasonEdit = 4354,
    ResignationReasonDelete = 4355,
    ResignationReasonSave = 4356,

    KeepingView = 4346,
    KeepingAdd = 4347,
    KeepingEdit = 4348,
    KeepingDelete = 4349,
    KeepingSave = 4350,

    HealthCardView = 4358,
    HealthCardAdd = 4359,
    HealthCardEdit = 4360,
    HealthCardDelete = 4361,
    HealthCardSave = 4362,

    ChangeMaritalStatusView = 4364,
    ChangeMaritalStatusAdd = 4365,
    ChangeMaritalStatusEdit = 4366,
    ChangeMaritalStatusDelete = 4367,
    ChangeMaritalStatusSave = 4368,

    LaporOfficeReceiptView = 4382,
    LaporOfficeReceiptAdd = 4383,
    LaporOfficeReceiptEdit = 4384,
    LaporOfficeReceiptDelete = 4385,
    LaporOfficeReceiptSave = 4386,

    MilitaryDataView = 4396,
    MilitaryDataAdd = 4397,
    MilitaryDataEdit = 4398,
    MilitaryDataDelete = 4399,
    MilitaryDataSave = 4400,

    /// <summary>
    /// Employee grade (4414-4418) holds the highest 4000-range codes in the enum.
    /// </summary>
    EmployeeGradeView = 4414,
    EmployeeGradeAdd = 4415,
    EmployeeGradeEdit = 4416,
    EmployeeGradeDelete = 4417,
    EmployeeGradeSave = 4418,
    #endregion
}
