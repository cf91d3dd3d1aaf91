/*
 * Value of IFbLiteralToken.LiteralTokenValue: open and close marks for functions, multi-values and
 * multi-quotes, and two list separators.
 */
namespace Talrotro.FunctionBuilder.Model.Enumerations
{
    public enum FbLiteralTokenValueEnum
    {
        None = 0,
        OpenFunction = 1,
        CloseFunction = 2,
        OpenMultiValue = 3,
        CloseMultiValue = 4,
        OpenMultiQuote = 5,
        CloseMultiQuote = 6,
        NormalListSeparator = 7,
        PipeListSeparator = 8,
    }
}
