/*
 * Result of IFbFunctionAnalyzer.GetIntradayMode; None = 0 is the default.
 */
namespace Talrotro.FunctionBuilder.Model.Enumerations
{
    public enum FbIntradayModeEnum
    {
        None = 0,
        HoursAndMinutes = 1,
        HoursMinutesAndSeconds = 2,
    }
}
