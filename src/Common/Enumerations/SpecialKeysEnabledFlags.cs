using System;

namespace Talrotro.FunctionBuilder.Common.Enumerations
{
    /// <summary>
    /// The special keys a token handles itself.
    /// </summary>
    [Flags]
    public enum SpecialKeysEnabledFlags
    {
    }
}
