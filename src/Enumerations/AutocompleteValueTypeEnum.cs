/*
 * Kind of value a text token's autocomplete offers; None = 0 is the default.
 */
namespace Talrotro.FunctionBuilder.Model.Enumerations
{
    public enum AutocompleteValueTypeEnum
    {
        None = 0,
        FunctionId = 1,
        OptionalParameterId = 2,
        OptionalParameterValue = 3,
        ParameterValue = 4,
    }
}
