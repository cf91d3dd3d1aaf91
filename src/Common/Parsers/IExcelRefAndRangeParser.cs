namespace Talrotro.FunctionBuilder.Common.Parsers
{
    /// <summary>
    /// Tells whether a text is a cell reference or range; the library's caller supplies it.
    /// </summary>
    public interface IExcelRefAndRangeParser
    {
        bool GetIsRefOrRange(string text);
    }
}
