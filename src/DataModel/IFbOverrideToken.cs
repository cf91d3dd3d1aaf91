/*
 * Override token contract marked Obsolete, so each use is flagged at build time;
 * IFbParameterValueOverrideToken declares the same id, value and literal-flag members but links to
 * a parameter value instead of a function.
 */
using System;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Metadata.Enumerations;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Interface for a token that represents an override.
    /// </summary>
    [Obsolete]
    public interface IFbOverrideToken : IFbToken
    {
        IFbFunctionToken Function { get; }

        string OverrideId { get; set; }

        bool IsOverrideIdLiteral { get; set; }

        string OverrideValue { get; set; }

        bool IsOverrideValueLiteral { get; set; }
    }
}
