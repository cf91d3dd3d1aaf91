/*
 * Value of IFbParameterValueToken.UniverseFunction; None = 0 is the default.
 */
namespace Talrotro.FunctionBuilder.Model.Enumerations
{
    public enum FbUniverseFunctionEnum
    {
        None = 0,
        Members = 1,
        Bonds = 2,
        Options = 3,
    }
}
