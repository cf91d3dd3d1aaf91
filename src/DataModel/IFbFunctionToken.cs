using System;
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;
    using Talrotro.FunctionBuilder.Metadata.Enumerations;
    using Talrotro.FunctionBuilder.Common.Data;
    using System.Windows;

    /// <summary>
    /// Contains a parts collection of all the Parts for the Function: the Function id, Parameter values, Blobs and literals.
    /// </summary>
    public interface IFbFunctionToken : IFbPartsToken<IFbToken>
    {
        string OverloadedFunctionId { get; set; }
        /// <summary>
        /// Gives the overloaded function id when there is one, otherwise the function id.
        /// </summary>
        string OverloadedFunctionIdOrFunctionId { get; }

        /// <summary>
        /// Character for the open bracket.
        /// </summary>
        Char OverrideOpenBracketCharacter { get; }

        /// <summary>
        /// Character for the close bracket.
        /// </summary>
        Char OverrideCloseBracketCharacter { get; }

        /// <summary>
        /// Text value for the function Id.
        /// </summary>
        string FunctionId { get; set; }

        IFbFunctionIdToken FunctionIdToken { get; set; }
        /// <summary>
        /// The hierarchy that holds this function token.
        /// </summary>
        IFbTokenHierarchy Hierarchy { get; }

        IFbParameterValueToken ParameterValue { get; }
        IEnumerable<IFbParameterToken> Parameters { get; set; }
        IEnumerable<IFbBlobToken> Blobs { get; set; }

        /// <summary>
        /// Drops parameters that hold no content.
        /// </summary>
        void RemoveContentlessParameters();
        void SetShowParameterPrompts();
        void UpdateOverrides(IEnumerable<OverrideInfo> changedOverrides);
        void UpdatePunctuation();

        string Title { get; set; }
        BbFunctionFlagsEnum BbFunctionFlags { get; set; }

        bool IsOrContainsSelection { get; set; }

        /// <summary>
        /// Returns false when no format information is available; the out values are then not
        /// meaningful.
        /// </summary>
        bool TryGetFieldFormatInfo(out string formatString, out FieldDataTypeEnum fieldDataType);
        bool SetFieldFormatInfo(string formatString, FieldDataTypeEnum fieldDataType);

        /// <summary>
        /// Creates a parameter token; it is placed in the function only by InsertNewParameter or
        /// InsertParameterAtIndex.
        /// </summary>
        IFbParameterToken CreateParameterToken();
        void InsertNewParameter(IFbParameterToken parameterToken);
        void InsertParameterAtIndex(IFbParameterToken parameterToken, int index);
    }
}
