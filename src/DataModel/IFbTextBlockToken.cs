namespace Talrotro.FunctionBuilder.Model.DataModel
{
    /// <summary>
    /// Interface for free text that can sit inside a parameter value.
    /// </summary>
    public interface IFbTextBlockToken : IFbTextToken
    {
    }
}
