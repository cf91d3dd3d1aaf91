/*
 * Models one function parameter as an ordered list of child tokens. An id token is always kept at
 * index 0, and the rest are value tokens and literal punctuation such as multi-quotes and list
 * separators. The setters for the id token and for the values rebuild these parts and then call
 * SanityCheck, which enforces the index-0 id rule. UpdatePunctuation rewrites quotes and
 * separators to match the values, multi-value support and the enclosing function's pipe flag.
 * GetStringValue turns the parameter into its text form, and GetSelectable moves keyboard
 * selection into the values or out to the parent function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talrotro.FunctionBuilder.Common;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Common.ExtensionMethods;
using Talrotro.FunctionBuilder.Metadata.Enumerations;
using Talrotro.FunctionBuilder.Model.Enumerations;
using Talrotro.FunctionBuilder.Model.Exceptions;
using Tuple = System.Tuple;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public class FbParameterToken : FbPartsToken<IFbToken>, IFbParameterToken
    {
        private bool _isMandatory;

        public FbParameterToken()
        {
            // A fresh id token is added first so the SanityCheck invariant holds from
            // construction; its Text is not set here, so the parameter stays unassigned until
            // ParameterId gets non-blank text.
            Add(new FbParameterIdToken {UniqueIdentifier = Guid.NewGuid()});
            ParameterType = FbParameterTypeEnum.Default;
        }

        public string ParameterId
        {
            // Reading or writing the id goes through ParameterIdToken, so both throw
            // InvalidOperationException when no id token is present.
            get => ParameterIdToken.Text;
            set => ParameterIdToken.Text = value;
        }

        public IFbParameterIdToken ParameterIdToken
        {
            get
            {
                // Only the first id token found is used.
                var parameterIdToken = this.OfType<IFbParameterIdToken>().FirstOrDefault();
                if (parameterIdToken == null)
                {
                    throw new InvalidOperationException("ParameterIdToken is absent in FbParameterToken");
                }

                return parameterIdToken;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("ParameterIdToken may not be null");
                }

                // Every existing id token is removed before the new one goes in at index 0, so
                // exactly one remains. ToList is needed because Remove changes the collection
                // being enumerated.
                this.OfType<IFbParameterIdToken>().ToList().ForEach(p => Remove(p));
                Insert(0, value);

                // SanityCheck counts the concrete FbParameterIdToken type, so a value that only
                // implements the interface makes this setter throw DataModelSanityException.
                SanityCheck();
            }
        }

        public FbParameterTypeEnum ParameterType { get; set; }

        public string DisplayName { get; set; }

        public string ValueDisplayName { get; set; }

        /// <summary>
        /// True for a null, empty or whitespace-only id.
        /// </summary>
        public bool IsUnassigned => string.IsNullOrWhiteSpace(ParameterId);

        public override bool IsSelectable => true;

        public bool IsMandatory {
            get => _isMandatory;
            set => _isMandatory = value; }

        public BbParameterDataTypeEnum BbParameterDataType { get; set; }

        public bool IsNoAutocomplete { get; set; }

        /// <summary>
        /// Re-enumerates the parts on each call; two or more value tokens make this true.
        /// </summary>
        public bool IsMultiValueParameter => Values.Count() > 1;

        public bool IsSupportsMultiValue { get; set; }

        public bool IsNestingQuotes { get; set; }

        public bool IsSupportsNoValue { get; set; }

        public bool IsSupportsOverrides { get; set; }

        public QuoteModeEnum QuoteMode { get; set; }

        public bool IsSupportsPlaceholderValues { get; set; }

        public bool IsPerValueOverrides { get; set; }

        public bool HasOverrides { get; set; }

        public bool DoShowPrompt { get; set; }

        public bool DoShowParameterName { get; set; }

        public bool IsFixedValue { get; set; }

        public FunctionFlavorEnum[] FunctionFlavorVisibility { get; set; }

        public string ValueLockedToOtherParameterId { get; set; }

        /// <summary>
        /// Null when the parent is not a function token.
        /// </summary>
        public IFbFunctionToken Function => Parent as IFbFunctionToken;

        public IEnumerable<IFbParameterValueToken> Values {
            // A lazy view over Parts, so it reflects later additions and removals.
            get => Parts.OfType<IFbParameterValueToken>();
            set {
                // Only value tokens are replaced; literal tokens such as quotes and separators
                // stay in place. The new values are read first, so a view over these values works.
                var values = value.ToList();
                Values.ToList().ForEach(v => Remove(v));
                values.ForEach(Add);

                SanityCheck();
            }
        }

        /// <summary>
        /// A parameter with zero values has no content.
        /// </summary>
        public override bool HasContent => Values.Any(v => v.HasContent);

        public override Type PrimaryInterfaceType => typeof(IFbParameterToken);

        public void DoEditValue()
        {
            if (Values.Any())
            {
                // Only the first value is considered. Its first editable text token enters edit
                // mode, and nothing happens if it has none.
                IFbTextToken fbTextToken = Values.First().OfType<IFbTextToken>().FirstOrDefault(t => t.IsEditable);
                if (fbTextToken != null)
                {
                    fbTextToken.IsEdit = true;
                }
            }
        }

        public void DoEditParameterId()
        {
            if (ParameterIdToken != null)
            {
                ParameterIdToken.IsEdit = true;
            }
        }

        /// <summary>
        /// Short-circuits: if the visitor rejects this token the children are not visited, and All
        /// stops at the first child that returns false.
        /// </summary>
        public override bool Accept(Func<IFbToken, bool> visitor) => visitor(this) && Parts.All(p => p.Accept(visitor));

        public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter) =>
            dispatchee.Receive(this, parameter);

        /// <summary>
        /// Down enters the first selectable value, but only when multi-value is supported. Right
        /// first asks the base; every other direction goes straight to the base.
        /// </summary>
        public override IFbToken GetSelectable(FbTokenDirectionEnum fbTokenDirection)
        {
            switch (fbTokenDirection)
            {
                case FbTokenDirectionEnum.Down:
                    if (!IsSupportsMultiValue)
                    {
                        return null;
                    }

                    return Values.FirstOrDefault(v => v.IsSelectable);

                case FbTokenDirectionEnum.Right:
                    var rightSelectableToken = base.GetSelectable(fbTokenDirection);
                    if (rightSelectableToken == null)
                    {
                        // When nothing is selectable to the right inside this parameter, selection
                        // leaves to the function level only for an optional unassigned parameter
                        // or the last parameter. For example, a mandatory middle parameter returns
                        // null here.
                        if ((!IsMandatory && IsUnassigned) || Function.Parameters.Last() == this)
                        {
                            rightSelectableToken = Function.GetSelectable(fbTokenDirection);
                        }
                    }

                    return rightSelectableToken;
            }

            return base.GetSelectable(fbTokenDirection);
        }

        public void RemoveContentlessValues()
        {
            // ToList snapshots the empty values before removal. Each removed value is also
            // disposed, so it must not be reused afterwards.
            Values.Where(v => !v.HasContent).ToList().ForEach(v =>
            {
                Remove(v);
                v.Dispose();
            });
        }

        public void SetShowParameterPrompt()
        {
            // The prompt shows for a mandatory or unassigned, non-fixed parameter whose id is not
            // being edited and whose values are all unselected, not in edit and empty. With zero
            // values, All is true.
            DoShowPrompt = (IsMandatory || IsUnassigned) && !IsFixedValue && !ParameterIdToken.IsEdit && Values.All(
                               v => !v.IsSelected && !v.PartIsEdit && !v.HasContent);

            DoShowParameterName = !IsMandatory;

            if (!DoShowPrompt)
            {
                // When the parameter-level prompt is hidden, each value decides its own prompt.
                Values.ForEach(v => v.SetShowParameterPrompt(this));
            }
        }

        public void UpdatePunctuation()
        {
            // The normal separator is used unless an enclosing function carries the UsePipe flag.
            var listSeparator = FbLiteralTokenValueEnum.NormalListSeparator;
            var functionToken = this.SeekUp<IFbFunctionToken>();
            if (functionToken != null && functionToken.BbFunctionFlags.HasFlag(BbFunctionFlagsEnum.UsePipe))
            {
                listSeparator = FbLiteralTokenValueEnum.PipeListSeparator;
            }

            if (IsSupportsMultiValue)
            {
                // All over zero values is true, so an empty multi-value parameter counts as
                // literal and loses its multi-quotes.
                var isValueLiteral = Values.All(v => v.IsValueLiteral);

                if (isValueLiteral)
                {
                    // When every value is literal, both open and close multi-quotes are stripped.
                    Parts.OfType<IFbLiteralToken>().Where(lt =>
                            lt.LiteralTokenValue == FbLiteralTokenValueEnum.OpenMultiQuote ||
                            lt.LiteralTokenValue == FbLiteralTokenValueEnum.CloseMultiQuote).ToList()
                        .ForEach(lt => Remove(lt));
                }
                else
                {
                    // At most one open multi-quote survives, and only at index 1, just after the
                    // parameter id. If none is left, one is inserted there.
                    Parts.OfType<IFbLiteralToken>()
                        .Where(lt => !isValueLiteral && lt.LiteralTokenValue == FbLiteralTokenValueEnum.OpenMultiQuote)
                        .Where(lt => IndexOf(lt) != 1).ToList().ForEach(lt => Remove(lt));

                    if (!isValueLiteral)
                    {
                        if (Parts.OfType<IFbLiteralToken>().All(lt =>
                            lt.LiteralTokenValue != FbLiteralTokenValueEnum.OpenMultiQuote))
                        {
                            Insert(1, new FbLiteralToken
                            {
                                LiteralTokenValue = FbLiteralTokenValueEnum.OpenMultiQuote,
                                UniqueIdentifier = Guid.NewGuid()
                            });
                        }
                    }

                    // The last index is read after the open-quote fix-up, and a close-quote is
                    // kept only there. For parts [id, open, v1, sep, v2, close], Count is 6, so
                    // only a close-quote at index 5 survives; if none survives, one is appended.
                    var indexOfLastToken = Count - 1;
                    Parts.OfType<IFbLiteralToken>()
                        .Where(lt => !isValueLiteral && lt.LiteralTokenValue == FbLiteralTokenValueEnum.CloseMultiQuote)
                        .Where(lt => IndexOf(lt) != indexOfLastToken).ToList()
                        .ForEach(lt => Remove(lt));

                    if (!isValueLiteral)
                    {
                        if (Parts.OfType<IFbLiteralToken>().All(lt =>
                            lt.LiteralTokenValue != FbLiteralTokenValueEnum.CloseMultiQuote))
                        {
                            Add(new FbLiteralToken
                            {
                                LiteralTokenValue = FbLiteralTokenValueEnum.CloseMultiQuote,
                                UniqueIdentifier = Guid.NewGuid()
                            });
                        }
                    }
                }

                // Removes each separator whose right-hand peer, as given by GetPeerOf, is not a
                // value or is the first value. This drops leading, trailing and dangling
                // separators.
                Parts.OfType<IFbLiteralToken>().Where(lt => lt.LiteralTokenValue == listSeparator)
                    .Select(lt => new Tuple<IFbLiteralToken, IFbParameterValueToken>(lt,
                        GetPeerOf(lt, FbTokenDirectionEnum.Right) as IFbParameterValueToken))
                    .Where(lpt =>
                        lpt.Item2 == null || lpt.Item2 == Parts.OfType<IFbParameterValueToken>().FirstOrDefault()).ToList()
                    .ForEach(lpt => Remove(lpt.Item1));

                // Each value, other than the first, that has no separator directly to its left
                // gets one inserted before it. For example, [id, open, v1, v2, close] becomes [id,
                // open, v1, sep, v2, close].
                Parts.OfType<IFbParameterValueToken>()
                    .Select(pt => new Tuple<IFbParameterValueToken, IFbLiteralToken>(pt,
                        GetPeerOf(pt, FbTokenDirectionEnum.Left) as IFbLiteralToken))
                    .Select(plt =>
                        new Tuple<IFbParameterValueToken, IFbLiteralToken>(plt.Item1,
                            plt.Item2 != null && plt.Item2.LiteralTokenValue == listSeparator ? plt.Item2 : null))
                    .Where(plt => plt.Item2 == null).Skip(1).ToList().ForEach(plt =>
                    {
                        Insert(IndexOf(plt.Item1), new FbLiteralToken
                        {
                            LiteralTokenValue = listSeparator,
                            UniqueIdentifier = Guid.NewGuid()
                        });
                    });

                // Multi-value support is kept only while the first value, if any, has no
                // universe function. The quote and separator layout built above is not redone
                // until the next call.
                IsSupportsMultiValue = (Parts.OfType<IFbParameterValueToken>().FirstOrDefault()?.UniverseFunction ??
                                        FbUniverseFunctionEnum.None) == FbUniverseFunctionEnum.None;
                // Nested quoting is on exactly when multi-value support has just been turned off.
                IsNestingQuotes = !IsSupportsMultiValue;
            }
            else
            {
                // A single-value parameter keeps none of the multi-value brackets, multi-quotes or
                // separators of either kind.
                Parts.OfType<IFbLiteralToken>().Where(lt =>
                        lt.LiteralTokenValue == FbLiteralTokenValueEnum.OpenMultiValue ||
                        lt.LiteralTokenValue == FbLiteralTokenValueEnum.CloseMultiValue ||
                        lt.LiteralTokenValue == FbLiteralTokenValueEnum.OpenMultiQuote ||
                        lt.LiteralTokenValue == FbLiteralTokenValueEnum.CloseMultiQuote ||
                        lt.LiteralTokenValue == FbLiteralTokenValueEnum.NormalListSeparator ||
                        lt.LiteralTokenValue == FbLiteralTokenValueEnum.PipeListSeparator).ToList()
                    .ForEach(lt => Remove(lt));
            }
        }

        /// <summary>
        /// Copies only the text tokens of each value into new tokens parented to this parameter,
        /// keeping IsValueLiteral; other part types are not copied. Assigning Values then replaces
        /// the current values and runs SanityCheck.
        /// </summary>
        public void GetValueFrom(IFbParameterToken otherParameterToken)
        {
            var values = new List<IFbParameterValueToken>();
            otherParameterToken.Values.ForEach(v =>
            {
                var parameterValueToken = new FbParameterValueToken {Parent = this, IsValueLiteral = v.IsValueLiteral};
                var valueParts = new List<IFbToken>();
                v.ValueParts.OfType<IFbTextToken>().ToList().ForEach(tt =>
                {
                    var textToken = new FbTextToken {Text = tt.Text, Parent = parameterValueToken};
                    valueParts.Add(textToken);
                });
                parameterValueToken.ValueParts = valueParts;

                values.Add(parameterValueToken);
            });

            Values = values;
        }

        /// <summary>
        /// For example, an optional id x with literal value 3 gives x,3; a non-literal value abc
        /// gives "x=abc"; a mandatory non-literal abc gives "abc"; and no value at all gives
        /// "error" in quotes.
        /// </summary>
        public override string GetStringValue()
        {
            if (IsUnassigned)
            {
                return "\"unassigned\"";
            }

            if (IsSupportsMultiValue)
            {
                // A single literal value is returned bare. Otherwise non-literal values without a
                // quote character are quoted, joined with commas, and wrapped in braces when there
                // are two or more. For example, a and 5 give {"a",5}.
                if (Values.Count() == 1 && Values.First().IsValueLiteral)
                {
                    return Values.First().GetStringValue();
                }

                var s = string.Join(",",
                    Values.Select(pvt =>
                        IsSupportsMultiValue && !pvt.IsValueLiteral && !pvt.GetStringValue().Contains('\"')
                            ? "\"" + pvt.GetStringValue() + "\""
                            : pvt.GetStringValue()).ToArray());

                if (Values.Count() > 1)
                {
                    return "{" + s + "}";
                }

                return s;
            }

            var parameterValueToken = Values.FirstOrDefault();
            if (parameterValueToken != null)
            {
                if (IsMandatory)
                {
                    if (!parameterValueToken.IsValueLiteral && !parameterValueToken.GetStringValue().Contains('\"'))
                    {
                        return "\"" + parameterValueToken.GetStringValue() + "\"";
                    }

                    return parameterValueToken.GetStringValue();
                }
                
                if (parameterValueToken.IsValueLiteral)
                {
                    return ParameterId + "," + parameterValueToken.GetStringValue();
                }

                return "\"" + ParameterId + "=" + parameterValueToken.GetStringValue() + "\"";

            }

            return "\"error\"";
        }

        public override void SetStringValue(string s)
        {
            // The whole string becomes one non-literal value with a single text token, replacing
            // all existing values. GetStringValue will therefore quote it unless it already
            // contains a quote.
            var parameterValueToken = new FbParameterValueToken {Parent = this, IsValueLiteral = false};
            parameterValueToken.Parts = new FbToken[] {new FbTextToken {Parent = parameterValueToken, Text = s}};
            Values = new[] {parameterValueToken};
        }

        protected override void SanityCheck()
        {
            // Throws unless there is exactly one concrete FbParameterIdToken and it sits at index
            // 0.
            if (this.OfType<FbParameterIdToken>().Count() != 1 ||
                IndexOf(this.OfType<FbParameterIdToken>().First()) != 0)
            {
                throw new DataModelSanityException(
                    "FbParameterToken illegal state: no parameter id token");
            }
        }

        #region IDisposable

        /// <summary>
        /// Hides the inherited Dispose with a public member that only delegates to the base
        /// implementation.
        /// </summary>
        public new void Dispose() => base.Dispose();

        #endregion
    }
}
