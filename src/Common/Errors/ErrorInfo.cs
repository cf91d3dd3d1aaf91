namespace Talrotro.FunctionBuilder.Common.Errors
{
    /// <summary>
    /// An error found while the formula is interpreted; tokens keep a list of them.
    /// </summary>
    public class ErrorInfo
    {
    }
}
