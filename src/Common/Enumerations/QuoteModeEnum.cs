namespace Talrotro.FunctionBuilder.Common.Enumerations
{
    /// <summary>
    /// How a parameter's values are quoted.
    /// </summary>
    public enum QuoteModeEnum
    {
    }
}
