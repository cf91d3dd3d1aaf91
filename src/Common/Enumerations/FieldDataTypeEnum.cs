namespace Talrotro.FunctionBuilder.Common.Enumerations
{
    /// <summary>
    /// The data type of a field value, used with its format string.
    /// </summary>
    public enum FieldDataTypeEnum
    {
        Unspecified = 0,
    }
}
