namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Common.Helpers;
    using Talrotro.FunctionBuilder.Common.Interfaces;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;
    using Talrotro.FunctionBuilder.Model.Services;
    using Talrotro.FunctionBuilder.Model.Services.Interop;
    using Talrotro.FunctionBuilder.Resources.Resources;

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
