namespace Talrotro.FunctionBuilder.Common.Data
{
    /// <summary>
    /// One override to add, update or, with a blank value, remove.
    /// </summary>
    public class OverrideInfo
    {
        public string OverrideId { get; set; }

        public bool IsOverrideIdLiteral { get; set; }

        public string OverrideValue { get; set; }

        public bool IsOverrideValueLiteral { get; set; }
    }
}
