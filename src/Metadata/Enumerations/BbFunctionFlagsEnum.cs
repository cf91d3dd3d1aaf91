using System;

namespace Talrotro.FunctionBuilder.Metadata.Enumerations
{
    /// <summary>
    /// Flags of a function; UsePipe separates list items with a pipe.
    /// </summary>
    [Flags]
    public enum BbFunctionFlagsEnum
    {
        UsePipe = 1,
    }
}
