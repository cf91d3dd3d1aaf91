/*
 * Describes one function parameter as a parts token: its id, both as text and as an
 * IFbParameterIdToken, its value tokens, and flags for which value forms it accepts and how it is
 * shown. IsMultiValueParameter, IsUnassigned and Function are read-only here, so they can't be set
 * through this contract, unlike their settable neighbours such as IsSupportsMultiValue.
 */
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Data;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Parameter token interface. 
    /// </summary>
    public interface IFbParameterToken : IFbPartsToken<IFbToken>
    {
        bool DoShowParameterName { get; set; }
        bool DoShowPrompt { get; set; }
        IFbFunctionToken Function { get; }
        bool IsMandatory { get; set; }
        BbParameterDataTypeEnum BbParameterDataType { get; set; }
        bool IsNoAutocomplete { get; set; }
        bool IsMultiValueParameter { get; }
        bool IsSupportsMultiValue { get; set; }
        bool IsNestingQuotes { get; set; }
        bool IsSupportsNoValue { get; set; }
        bool IsSupportsOverrides { get; set; }
        QuoteModeEnum QuoteMode { get; set; }
        bool IsSupportsPlaceholderValues { get; set; }
        bool IsPerValueOverrides { get; set; }
        bool HasOverrides { get; set; }
        bool IsUnassigned { get; }
        string ParameterId { get; set; }
        IFbParameterIdToken ParameterIdToken { get; set; }
        FbParameterTypeEnum ParameterType { get; set; }
        string DisplayName { get; set; }
        string ValueDisplayName { get; set; }

        void DoEditValue();
        void DoEditParameterId();
        void RemoveContentlessValues();
        void SetShowParameterPrompt();
        void UpdatePunctuation();
        void GetValueFrom(IFbParameterToken otherParameterToken);
        bool IsFixedValue { get; set; }

        /// <summary>
        /// An array, so it can list several FunctionFlavorEnum values at once, and null and empty
        /// are separate cases for callers to handle.
        /// </summary>
        FunctionFlavorEnum[] FunctionFlavorVisibility { get; set; }

        string ValueLockedToOtherParameterId { get; set; }
        /// <summary>
        /// Settable sequence of value tokens; each IFbParameterValueToken links back to its owner
        /// through its own Parameter property.
        /// </summary>
        IEnumerable<IFbParameterValueToken> Values { get; set; }
    }
}
