namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Wraps a token that represents a Function Id.
    /// </summary>
    public interface IFbFunctionIdToken : IFbTextToken
    {
        /// <summary>
        /// The function token whose id this token holds.
        /// </summary>
        IFbFunctionToken Function { get; }
    }
}
