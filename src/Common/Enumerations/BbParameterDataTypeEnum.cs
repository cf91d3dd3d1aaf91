namespace Talrotro.FunctionBuilder.Common.Enumerations
{
    /// <summary>
    /// The data type a parameter takes.
    /// </summary>
    public enum BbParameterDataTypeEnum
    {
    }
}
