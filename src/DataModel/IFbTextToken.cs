/*
 * Token whose content is editable text, plus separate autocomplete text, autocomplete value kind
 * and watermark text; FbTokenHierarchy.GetIsEditFbToken returns the first such token in edit mode.
 */
namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;

    /// <summary>
    /// Interface for a token holding editable text.
    /// </summary>
    public interface IFbTextToken : IFbToken
    {
        string AutocompleteText { get; set; }
        AutocompleteValueTypeEnum AutocompleteValueType { get; set; }
        string Text { get; set; }
        string WatermarkText { get; set; }
    }
}
