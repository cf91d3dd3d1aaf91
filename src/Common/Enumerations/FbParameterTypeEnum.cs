namespace Talrotro.FunctionBuilder.Common.Enumerations
{
    /// <summary>
    /// The role of a parameter in its function.
    /// </summary>
    public enum FbParameterTypeEnum
    {
        Default = 0,
        General = 1,
        Override = 2,
        Function = 3,
        PrototypeRest = 4,
    }
}
