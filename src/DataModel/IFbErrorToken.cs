using Talrotro.FunctionBuilder.Common.Errors;
using Talrotro.FunctionBuilder.Model.DataModel;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    /// <summary>
    /// An interface for a token which, when rendered as a formula error, can be interpreted with an additional message.
    /// </summary>
    public interface IFbErrorToken
    {
        /// <summary>
        /// The extra message shown with the formula error.
        /// </summary>
        string Message { get; set; }
    }

}
