/*
 * Parts token for the values of one parameter, linking back to that parameter and its function,
 * keeping value parts and overrides as separate settable sequences, plus format string, field data
 * type, placeholder, prompt and universe settings.
 */
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Common.Data;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Represents one or more Parameter values, eg. "d128, extract, d456; a128, date, a456".
    /// </summary>
    public interface IFbParameterValueToken : IFbPartsToken<IFbToken>
    {
        IFbFunctionToken Function { get; }
        IFbParameterToken Parameter { get; }
        IEnumerable<IFbParameterValueOverrideToken> Overrides { get; set; }
        IEnumerable<IFbToken> ValueParts { get; set; }
        bool IsValueLiteral { get; set; }
        bool IsPlaceholderValue { get; set; }
        string FormatString { get; set; }
        FieldDataTypeEnum FieldDataType { get; set; }
        bool DoShowPrompt { get; set; }
        FbUniverseFunctionEnum UniverseFunction { get; set; }

        /// <summary>
        /// Takes the parameter token as an argument, unlike the parameterless
        /// SetShowParameterPrompt on IFbParameterToken.
        /// </summary>
        void SetShowParameterPrompt(IFbParameterToken parameterToken);
        /// <summary>
        /// Same signature as IFbFunctionToken.UpdateOverrides, taking the changed OverrideInfo
        /// entries.
        /// </summary>
        void UpdateOverrides(IEnumerable<OverrideInfo> changedOverrides);
    }
}
