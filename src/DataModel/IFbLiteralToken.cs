/*
 * Token for one fixed piece of formula punctuation, chosen from FbLiteralTokenValueEnum; it
 * extends IFbToken, not IFbTextToken, so it has no editable text.
 */
using Talrotro.FunctionBuilder.Model.Enumerations;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Simple token interface for a literalvalue
    /// </summary>
    public interface IFbLiteralToken : IFbToken
    {
        FbLiteralTokenValueEnum LiteralTokenValue { get; set; }
    }
}
