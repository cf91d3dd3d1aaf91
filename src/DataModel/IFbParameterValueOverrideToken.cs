/*
 * Override attached to one parameter value, holding an override id and an override value, each
 * with its own literal flag; it is reached from the value through IFbParameterValueToken.Overrides
 * and points back through ParameterValue.
 */
namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Metadata.Enumerations;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Interface for an Override token that exists in a ParameterValue.
    /// </summary>
    public interface IFbParameterValueOverrideToken : IFbToken
    {
        IFbParameterValueToken ParameterValue { get; }

        string OverrideId { get; set; }

        bool IsOverrideIdLiteral { get; set; }

        string OverrideValue { get; set; }

        bool IsOverrideValueLiteral { get; set; }
    }
}
