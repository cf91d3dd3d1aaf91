namespace Talrotro.FunctionBuilder.Model.Enumerations
{
    public enum AutocompleteValueTypeEnum
    {
        /// <summary>
        /// The kind of value offered for autocomplete on a text token.
        /// </summary>
        None = 0,
        FunctionId = 1,
        OptionalParameterId = 2,
        OptionalParameterValue = 3,
        ParameterValue = 4,
    }
}
