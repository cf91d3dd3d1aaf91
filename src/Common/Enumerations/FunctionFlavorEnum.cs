namespace Talrotro.FunctionBuilder.Common.Enumerations
{
    /// <summary>
    /// The flavors of a function a parameter is visible in.
    /// </summary>
    public enum FunctionFlavorEnum
    {
    }
}
