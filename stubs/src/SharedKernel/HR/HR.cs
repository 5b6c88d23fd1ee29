// Stands in for the maker's framework: SharedKernel.HR (EF mapping constants, request language flag).
namespace SharedKernel.HR
{
    public static class DatabaseSettingsFields
    {
        public const string Schema_dbo = "dbo";
    }

    public static class HeaderDataProperties
    {
        /// <summary>True when names are shown in the second (Arabic) language: the request's culture is ar-EG.</summary>
        public static bool IsSecondLang => System.Globalization.CultureInfo.CurrentCulture.Name.Equals("ar-EG", StringComparison.OrdinalIgnoreCase);
    }

    public static class PropertiesDataTypeSQL
    {
        public const string DataTypeTinyInt = "tinyint", DataTypeSmallInt = "smallint", DataTypeDateTime = "datetime", DataTypeDecimal_18_04 = "decimal(18,4)";
    }

    public static class PropertiesDefaultValue
    {
        public const byte Byte0 = 0;
        public const int Int0 = 0;
    }

    public static class PropertiesDefaultValueSQL
    {
        public const string _1_ = "1", GetDateFunctionSQL = "getdate()";
    }

    public static class PropertiesLengthFields
    {
        public const int _3_ = 3, _20_ = 20, NameMaxLength = 100, Arabic_NameMaxLength = 100, NameMaxLength250 = 250, Arabic_NameMaxLength250 = 250;
    }

    public static class PropertiesColumnNameSQL
    {
        public const string ColumnCreatedBy = "CreatedBy", ColumnCreationDate = "CreationDate", ColumnModifiedBy = "ModifiedBy",
            ColumnModificationDate = "ModificationDate", ColumnMDT = "MDT";
    }
}
