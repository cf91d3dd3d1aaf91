/*
 * Holds only a settable message string and derives from no token base.
 */
namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public class FbErrorToken : IFbErrorToken
    {
        public string Message { get; set; }
    }
}
