using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Talrotro.FunctionBuilder.Common.Data;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Common.Parsers;
using Talrotro.FunctionBuilder.Model.Enumerations;
using Unity;
using System.Text;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    /// <summary>A token that represent all value parts of a <see cref="IFbParameterToken">FbParameterToken</see>.</summary>
    public class FbParameterValueToken : FbPartsToken<IFbToken>, IFbParameterValueToken
    {
        #region properties
        /// <summary>Gets or sets an instance of the ExcelRefAndRangeParser to be used for this Value.</summary>
        [Dependency]
        public IExcelRefAndRangeParser ExcelRefAndRangeParser { get; set; }

        /// <summary>Gets a value that indicates whether this FbParameterValueToken or any of its children have content.</summary>
        /// <remarks>
        /// This is meant to be used by parents to determine whether to display placeholder text or any other
        /// screen content.
        /// </remarks>
        public override bool HasContent
        {
            // Content here means a function token with a non-null FunctionId or a text token with
            // non-empty text. Override tokens never count, so a value holding only overrides still
            // reports no content.
            get
            {
                // If this is an FX token, it automatically has content if it has an FbFunctionToken that has a valid function ID.
                if (this.OfType<FbFunctionToken>().Any(ft => ft.FunctionId != null))
                {
                    return true;
                }

                // Only direct FbTextToken parts are checked, not text nested inside child function
                // tokens. An empty part list yields false.
                return this.OfType<FbTextToken>().Any(tt => tt.HasContent);
            }
        }

        /// <summary>
        /// Get the FbFunctionToken that contains this FbToken (looking upward the hierarchy).
        /// </summary>
        public IFbFunctionToken Function => this.Parameter.Function;

        /// <summary>
        /// Get the FbParameterToken that contains this FbToken (looking upward the hierarchy).
        /// </summary>
        public IFbParameterToken Parameter => this.Parent as IFbParameterToken;

        /// <summary>Gets or sets the ParameterOverrideTokens, if any, that are part of this token.</summary>
        public IEnumerable<IFbParameterValueOverrideToken> Overrides
        {
            // This is a live filtered view of the parts. Enumerating it while adding or removing
            // parts changes the underlying list.
            get { return this.OfType<IFbParameterValueOverrideToken>(); }
            set
            {
                // ToList is needed before removing: removing while enumerating the live view would
                // invalidate the List enumerator and throw. The value parts keep their positions,
                // and the new overrides, read before the removal, are appended after them.
                var overrides = value.ToList();
                this.Overrides.ToList().ForEach(o => this.Remove(o));
                // The Parent of added tokens is not set here. A later BuildParentHierarchy call is
                // needed if callers rely on Parent.
                overrides.ForEach(this.Add);
            }
        }

        /// <summary>Gets or sets the FX and Text parts that make up this FbParameterValueToken.</summary>
        public IEnumerable<IFbToken> ValueParts
        {
            // Value parts are everything that is not an override, in list order. Interleaved
            // overrides are skipped, not grouped.
            get { return this.Where(part => !(part is IFbParameterValueOverrideToken)); }
            set
            {

                // Removal is by equality, one occurrence at a time, so duplicate references are
                // all removed because each appears in the snapshot. New parts are appended after
                // any existing overrides. The new parts are read before the removal.
                var valueParts = value.ToList();
                this.ValueParts.ToList().ForEach(v => this.Remove(v));
                valueParts.ForEach(this.Add);
                // SanityCheck runs after the new parts are in place, so any normalisation it
                // performs sees the final list.
                this.SanityCheck();
            }
        }

        /// <summary>Gets the primary interface type implemented by this class.</summary>
        /// <remarks>This is meant to be used by a dispatcher.</remarks>
        public override Type PrimaryInterfaceType => typeof(IFbParameterValueToken);

        /// <summary>Gets or sets whether the value is a literal.</summary>
        public bool IsValueLiteral { get; set; }

        /// <summary>Gets or sets whether or not the value is a placeholder value.</summary>
        /// <remarks>
        /// When this is true, Excel should turn the resulting this value into a string, but will not send quotes
        /// if it contains one or more FX Tokens.
        /// </remarks>
        public bool IsPlaceholderValue { get; set; }

        /// <summary>Gets or sets the format string to use on the value.</summary>
        /// <remarks>This property is meant to be used at the sheet level by Excel.</remarks>
        public string FormatString { get; set; }

        /// <summary>Gets or sets the field data type to use for the value.</summary>
        /// <remarks>This property is meant to be used at the sheet level by Excel.</remarks>
        public FieldDataTypeEnum FieldDataType { get; set; }

        /// <summary>Gets or sets whether to show the parameter's prompt text.</summary>
        public bool DoShowPrompt { get; set; }

        /// <summary>Gets or sets the user selected univerese function the parameter value is wrapped in</summary>
        public FbUniverseFunctionEnum UniverseFunction { get; set; }

        #endregion

        /// <summary>
        /// Determines whether to show the <see cref="IFbParameterToken">FbParameterToken</see>'s <see cref="IFbPromptedToken"/> Prompt
        /// </summary>
        public void SetShowParameterPrompt(IFbParameterToken parameterToken)
        {
            // The prompt shows only when this token and every value part are out of edit mode and
            // there is no content. The parameterToken argument is not used.
            this.DoShowPrompt = !this.IsEdit  
                      && !this.HasContent
                      && this.ValueParts.All(p => p.IsEdit == false);
        }

        /// <summary>
        /// Updates the overrides from the passed in list of OverrideInfo objects
        /// </summary>
        /// <param name="changedOverrides">The overrides to be updated</param>
        public void UpdateOverrides(IEnumerable<OverrideInfo> changedOverrides)
        {
            // The input is materialised once so the three passes below see the same items, even if
            // the caller passed a lazy sequence.
            var overrideList = changedOverrides.ToList();
            
            // Remove Overrides that need to be removed
            overrideList.Where(ov => string.IsNullOrWhiteSpace(ov.OverrideValue))
                    .ToList()
                        .ForEach(ov => this.RemoveAll(this.Overrides.Where(ov1 => ov.OverrideId == ov1.OverrideId)));

            // Deal with updated overrides
            (from ov in overrideList join ov1 in this.Overrides on ov.OverrideId equals ov1.OverrideId select new Tuple<OverrideInfo,IFbParameterValueOverrideToken>(ov,ov1))
                .ToList()
                    .ForEach(tuple =>
                        {
                            tuple.Item2.OverrideValue = tuple.Item1.OverrideValue;
                            tuple.Item2.IsOverrideValueLiteral = tuple.Item1.IsOverrideValueLiteral;
                        });

            // Deal with New Overrides
            overrideList.Where(ov => !string.IsNullOrWhiteSpace(ov.OverrideValue) && this.Overrides.All(ov1 => ov1.OverrideId != ov.OverrideId))
                .ToList()
                    .ForEach(ov =>
                        this.Add(new FbParameterValueOverrideToken
                        {
                            UniqueIdentifier = Guid.NewGuid(),
                            OverrideId = ov.OverrideId,
                            IsOverrideIdLiteral = ov.IsOverrideIdLiteral,
                            OverrideValue = ov.OverrideValue,
                            IsOverrideValueLiteral = ov.IsOverrideValueLiteral,
                            Parent = this
                        })); 
        }

        /// <summary>Dispatches a visit to the given visitor.</summary>
        /// <typeparam name="T">The type of the parameter that will be passed to the visitor.</typeparam>
        /// <param name="dispatchee">The visitor containing the visit generic method.</param>
        /// <param name="parameter">The parameter representing the state of the visitor.</param>
        public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter)
        {
            dispatchee.Receive(this, parameter);
        }

        /// <summary>Gets the next selectable FbUnit, if there is one, in the given direction.</summary>
        public override IFbToken GetSelectable(FbTokenDirectionEnum fbTokenDirection)
        {
            // The base result is the peer from the parent parameter, or null at an edge.
            var rv = base.GetSelectable(fbTokenDirection);

            switch (fbTokenDirection)
            {
                case FbTokenDirectionEnum.Left:
                    var parameterIdToken = rv as IFbParameterIdToken;
                    if (parameterIdToken != null)
                    {
                        // Moving left onto the parameter's id token: if the parameter is
                        // mandatory, the id is skipped and navigation continues from the parameter
                        // itself. Otherwise the id token becomes the target.
                        if (parameterIdToken.Parameter.IsMandatory)
                        {
                            rv = this.Parameter.GetSelectable(fbTokenDirection);
                        }
                        else
                        {
                            rv = this.Parameter.ParameterIdToken;
                        }
                    }
                    break;
                case FbTokenDirectionEnum.Right:                                        
                    // At the right edge of a single-value parameter, navigation jumps to the next
                    // parameter in the function. A multi-value parameter stays put and returns
                    // null.
                    if (rv == null && !Parameter.IsSupportsMultiValue)
                    {
                            rv = Parameter.Function.GetSelectablePeerOf(Parameter, fbTokenDirection);
                    }
                    break;
            }

            return rv;
        }

        /// <summary>Gets the values for all value parts and overrides concatenated as a string.</summary>
        /// <returns>The values for all value parts and overrides concatenated as a string.</returns>
        public override string GetStringValue()
        {
            // Value parts are concatenated with no separator. For example, text "A" and a function
            // rendering "SUM(1)" give "ASUM(1)".
            string valueString = string.Join("", this.ValueParts.Select(vp => vp.GetStringValue()).ToArray());
            
            //If there is an excel range or reference, the quotes must removed
            string universeFunctionStringFormat = this.ExcelRefAndRangeParser !=null && this.ExcelRefAndRangeParser.GetIsRefOrRange(valueString) ? "\"{0}('\"&{1}&\"')\"": "{0}('{1}')";                 

            // The enum name is lower-cased to form the function name, so renaming an enum member
            // changes the emitted formula.
            string sUniverseFunctionValue = UniverseFunction == FbUniverseFunctionEnum.None ? valueString : string.Format(universeFunctionStringFormat, UniverseFunction.ToString().ToLower() ,valueString);

            var sb = new StringBuilder(sUniverseFunctionValue);

            // Overrides follow the value inside the function's bracket characters, as id=value
            // pairs joined by commas. This requires Parameter and its Function to be non-null.
            if (this.Overrides.Any())
            {
                sb.Append(this.Function.OverrideOpenBracketCharacter);
                
                bool isFirst = true;
                this.Overrides.ToList().ForEach(ov =>
                    {
                        // A comma goes before every pair except the first. No trailing separator
                        // is added.
                        if (isFirst) isFirst = false;
                        else sb.Append(',');

                        sb.Append(ov.OverrideId);
                        sb.Append('=');
                        sb.Append(ov.OverrideValue);
                    });

                sb.Append(this.Function.OverrideCloseBracketCharacter);
            }

            return sb.ToString();
        }
    }
}
