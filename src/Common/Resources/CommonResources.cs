namespace Talrotro.FunctionBuilder.Common.Resources
{
    /// <summary>
    /// Texts shown by the tokens.
    /// </summary>
    public static class CommonResources
    {
        public const string FunctionIdWatermarkText = "Function";
    }
}
