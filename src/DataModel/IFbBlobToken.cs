/*
 * Text token for a blob inside a function that extends IFbTextToken with a read-only link to its
 * owning function and settable visibility and IsValueLiteral flags.
 */
namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Text token holding a blob of a function.
    /// </summary>
    public interface IFbBlobToken : IFbTextToken
    {
        IFbFunctionToken Function { get; }
        bool IsVisible { get; set; }
        bool IsValueLiteral { get; set; }
    }
}
