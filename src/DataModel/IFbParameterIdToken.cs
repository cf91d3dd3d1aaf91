/*
 * Editable text token for a parameter's id, with read-only links to both its parameter and that
 * parameter's function, and an IsValueLiteral flag as on IFbBlobToken; IFbParameterToken exposes
 * it through ParameterIdToken.
 */
namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Common.Data;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Parameter Id token interface.
    /// </summary>
    public interface IFbParameterIdToken : IFbTextToken
    {
        IFbFunctionToken Function { get; }
        IFbParameterToken Parameter { get; }
        bool IsValueLiteral { get; set; }
    }
}
