using Talrotro.FunctionBuilder.Model.DataModel;
using Talrotro.FunctionBuilder.Model.Enumerations;

namespace Talrotro.FunctionBuilder.Model.Analyzers
{
    /// <summary>
    /// Provides advanced analytical tools for analyzing the function, based on its Id and one or more parameter values.
    /// </summary>
    public interface IFbFunctionAnalyzer
    {
        /// <summary>
        /// Works out the intraday time precision of a function from its function token.
        /// </summary>
        FbIntradayModeEnum GetIntradayMode(IFbFunctionToken functionToken);
    }
}
