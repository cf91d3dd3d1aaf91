/*
 * Models one function call as an ordered list of child tokens: a function id token that must sit
 * at index 0, followed by punctuation literals, parameter tokens and blob tokens. The setters for
 * the id token, parameters and blobs remove the matching parts and add the new ones. Each of them
 * then calls SanityCheck, which requires exactly one function id token and requires it to be
 * first. UpdateOverrides merges override name/value pairs into Function-type parameters, and
 * UpdatePunctuation rebuilds the open, close and separator literals around them. When the function
 * sits inside a parameter value, keyboard navigation defers to that enclosing parameter.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Talrotro.FunctionBuilder.Metadata.Enumerations;
using Talrotro.FunctionBuilder.Common.Data;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Model.Enumerations;
using Talrotro.FunctionBuilder.Model.Exceptions;

namespace Talrotro.FunctionBuilder.Model.DataModel {
   public class FbFunctionToken : FbPartsToken<IFbToken>, IFbFunctionToken {
      /// <summary>
      /// The id token is added here so that the FunctionIdToken getter and SanityCheck succeed on a
      /// freshly built instance.
      /// </summary>
      public FbFunctionToken() {
         // Every function has at least one function id token
         Add(new FbFunctionIdToken());
      }


      // Function id properties
      public string FunctionId {
         get {
            return FunctionIdToken.Text;
         }
         set {
            FunctionIdToken.Text = value;
         }
      }
      public string OverloadedFunctionId {
         get;
         set;
      }
      /// <summary>
      /// A null or empty overload id falls back to the plain id: with FunctionId "SUM" and no
      /// overload the result is "SUM", and with OverloadedFunctionId "SUM2" it is "SUM2".
      /// </summary>
      public string OverloadedFunctionIdOrFunctionId {
         get {
            return string.IsNullOrEmpty(OverloadedFunctionId) ? FunctionId : OverloadedFunctionId;
         }
      }


      // Meta data accessors
      public string Title {
         get;
         set;
      }
      public BbFunctionFlagsEnum BbFunctionFlags {
         get;
         set;
      }
      public bool IsOrContainsSelection {
         get;
         set;
      }

      public override bool IsSelectable {
         get {
            return true;
         }
      }


      /// <summary>
      /// Null unless the parent implements IFbTokenHierarchy; ParameterValue below is non-null only
      /// when this function is nested as a parameter value.
      /// </summary>
      public IFbTokenHierarchy Hierarchy {
         get {
            return Parent as IFbTokenHierarchy;
         }
      }


      public IFbParameterValueToken ParameterValue {
         get {
            return Parent as IFbParameterValueToken;
         }
      }

      public IFbFunctionIdToken FunctionIdToken {
         get {
            // Uses the first id token among the parts and throws instead of returning null when
            // there is none.
            var result = this.OfType<IFbFunctionIdToken>().FirstOrDefault();
            if (result == null) {
               throw new InvalidOperationException("FunctionIdToken is absent in FbFunctionToken");
            }
            return result;
         }
         set {
            if (value == null) {
               throw new ArgumentNullException("FunctionIdToken may not be null");
            }
            // The matches are copied with ToList before removal so the part list is not changed
            // while it is being enumerated.
            this.OfType<IFbFunctionIdToken>().ToList().ForEach(p => Remove(p));
            Insert(0, value);
            SanityCheck();
         }
      }

      // For normal functions, the parameters are surrounded by open and close brackets.  For the BQL function, the parameters
      // are surrounded by open and close parenthesies
      public IEnumerable<IFbParameterToken> Parameters { 
         get {
            return this.OfType<IFbParameterToken>();
         }
         set {
            // The incoming sequence is materialised first, because it may be a lazy query over
            // this token's own parameters, which the next line removes.
            var parameters = value.ToList();
            this.OfType<IFbParameterToken>().ToList().ForEach(p => Remove(p));
            parameters.ForEach(Add);
            SanityCheck();
         }
      }      

      public IEnumerable<IFbBlobToken> Blobs {
         get {
            return this.OfType<IFbBlobToken>();
         }
         set {
            var blobs = value.ToList();
            this.OfType<IFbBlobToken>().ToList().ForEach(p => Remove(p));
            blobs.ForEach(Add);
            SanityCheck();
         }
      }      


      public override Type PrimaryInterfaceType {
         get {
            return typeof(IFbFunctionToken);
         }
      }

      public char OverrideOpenBracketCharacter {
         get
         {
            // Only the exact, case-sensitive id "BQL" switches to parentheses; for example "bql"
            // or "SUM" still yield '['.
            return FunctionId == "BQL" ? '(' : '[';
         }
      }
      public char OverrideCloseBracketCharacter
      {
         get
         {
            return FunctionId == "BQL" ? ')' : ']';
         }
      }

      /// <summary>
      /// Down always selects the function id. Left and Right first try a peer from the base logic,
      /// but only when this function is a parameter value. If there is no peer and the enclosing
      /// parameter holds a single value, Left selects that parameter and Right lets the parameter
      /// pick its own right-hand target.
      /// </summary>
      public override IFbToken GetSelectable(FbTokenDirectionEnum fbTokenDirection) {
         IFbParameterValueToken fbParameterValueToken = Parent as IFbParameterValueToken;
         switch (fbTokenDirection) {
            case FbTokenDirectionEnum.Down :
               // Select this token's function id
               return FunctionIdToken;
            case FbTokenDirectionEnum.Left :
               if (fbParameterValueToken != null) {
                  IFbToken left = base.GetSelectable(fbTokenDirection);
                  if (left != null) {
                     return left;
                  }
                  else if (!fbParameterValueToken.Parameter.IsSupportsMultiValue) {
                        return fbParameterValueToken.Parameter;
                  }
               }
               break;
            case FbTokenDirectionEnum.Right :
               // If we are up against the right wall of the parameter workspace, then select the value's first sub-token
               if (fbParameterValueToken != null) {
                  IFbToken right = base.GetSelectable(fbTokenDirection);
                  if (right != null) {
                     return right;
                  }
                  else if (!fbParameterValueToken.Parameter.IsSupportsMultiValue){
                        return fbParameterValueToken.Parameter.GetSelectable(fbTokenDirection);
                  }
               }
               break;
         }
         return base.GetSelectable(fbTokenDirection);
      }

      public override bool Accept(Func<IFbToken, bool> visitor) {
         // The visitor sees this token before its parts; a false result stops the walk, and All
         // stops at the first part that returns false.
         return visitor(this) && (FunctionIdToken == null || Parts.All(p => p.Accept(visitor)));
      }

      public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter) {
         dispatchee.Receive(this, parameter);
      }

      public void SetShowParameterPrompts() {
         Parameters.ToList().ForEach(p => p.SetShowParameterPrompt());
      }

      public void UpdateOverrides(IEnumerable<OverrideInfo> changedOverrides) {
         // Copied to a list because the overrides are enumerated by three separate passes.
         var overrides = changedOverrides.ToList();

         // First pass: an override with a blank or whitespace value removes every Function-type
         // parameter that has that id.
         overrides.Where(ov => String.IsNullOrWhiteSpace(ov.OverrideValue)).ToList()
            .ForEach(ov => RemoveAll(Parameters.Where(p => p.ParameterType == FbParameterTypeEnum.Function && p.ParameterId == ov.OverrideId)));

         // Second pass: each override whose id matches an existing Function parameter overwrites
         // that parameter's first value text and literal flag. Matches are collected with ToList
         // before any token is changed.
         overrides.Join(Parameters.Where(p => p.ParameterType == FbParameterTypeEnum.Function), ov => ov.OverrideId, p => p.ParameterId, (ov, token) => new Tuple<OverrideInfo, IFbParameterToken>(ov, token)).ToList()
            .ForEach(tuple =>
            {
               tuple.Item2.Values.First().GetFirstFbTextToken().Text = tuple.Item1.OverrideValue;
               tuple.Item2.Values.First().IsValueLiteral = tuple.Item1.IsOverrideValueLiteral;
            });

         // This pass runs after the update pass and checks Parameters again, so an id that already
         // matched is never added twice. A new id given twice is added once, and the last wins.
         overrides.Where(ov => !string.IsNullOrWhiteSpace(ov.OverrideValue) && Parameters.Where(p => p.ParameterType == FbParameterTypeEnum.Function).All(p => p.ParameterId != ov.OverrideId))
            .GroupBy(ov => ov.OverrideId).Select(g => g.Last()).ToList()
            .ForEach(ov =>
            {
               // The new parameter already has one value holding one text token, so the two
               // Values.First() calls below cannot fail on an empty list.
               IFbParameterToken overrideParameter = CreateParameterToken();
               overrideParameter.ParameterId = ov.OverrideId;
               overrideParameter.ParameterIdToken.IsValueLiteral = ov.IsOverrideIdLiteral;
               overrideParameter.ParameterType = FbParameterTypeEnum.Function;
               overrideParameter.Values.First().GetFirstFbTextToken().Text = ov.OverrideValue;
               overrideParameter.Values.First().IsValueLiteral = ov.IsOverrideValueLiteral;
               // An unnamed PrototypeRest parameter marks where extra arguments start, so
               // overrides are placed just before it to stay among the named parameters.
               IFbParameterToken proto = Parameters.FirstOrDefault(p1 => p1.ParameterType == FbParameterTypeEnum.PrototypeRest && p1.ParameterId == null);
               if (proto != null)
               {
                  // prototype parameter exists in function, so insert override before prototype parameter
                  var fbParameterTokens = Parameters.ToList();
                  var indexOfPrototypeParameter = fbParameterTokens.IndexOf(proto);
                  if (indexOfPrototypeParameter >= 0)
                  {
                     fbParameterTokens.Insert(indexOfPrototypeParameter, overrideParameter);
                     // Reassigning Parameters removes them all and re-adds the reordered list, and
                     // the setter's SanityCheck runs again.
                     Parameters = fbParameterTokens;
                  }
                  else
                  {
                     throw new ApplicationException("Cannot find proto parameter in parameter list.");
                  }
               }
               else
               {
                  // No prototype parameter for this function, so just insert at the end
                  Add(overrideParameter);
               }
            });
      }

      public void UpdatePunctuation() {

         // The open literal must sit at index 1, directly after the function id; any copy
         // elsewhere is dropped. For example, [Id, P1, Open] loses its Open and then gets a new
         // one at 1, giving [Id, Open, P1].
         Parts.OfType<IFbLiteralToken>().Where(lt => lt.LiteralTokenValue == FbLiteralTokenValueEnum.OpenFunction).Where(lt => IndexOf(lt) != 1).ToList().ForEach(lt => Remove(lt));
         if (Parts.OfType<IFbLiteralToken>().All(lt => lt.LiteralTokenValue != FbLiteralTokenValueEnum.OpenFunction)) {
            this.Insert(1, new FbLiteralToken() {
               LiteralTokenValue = FbLiteralTokenValueEnum.OpenFunction, 
               UniqueIdentifier = Guid.NewGuid()
            });
         }

         // Captured after the open-bracket fix, so it reflects the count including any literal
         // just inserted at 1.
         int indexOfLastToken = Count - 1;
         Parts.OfType<IFbLiteralToken>().Where(lt => lt.LiteralTokenValue == FbLiteralTokenValueEnum.CloseFunction).Where(lt => IndexOf(lt) != indexOfLastToken).ToList().ForEach(lt => Remove(lt));
         if (Parts.OfType<IFbLiteralToken>().All(lt => lt.LiteralTokenValue != FbLiteralTokenValueEnum.CloseFunction)) {
            this.Add(new FbLiteralToken() {
               LiteralTokenValue = FbLiteralTokenValueEnum.CloseFunction, 
               UniqueIdentifier = Guid.NewGuid()
            });
         }

         // Drops separators that are not followed by a parameter or that come just before the
         // first parameter, such as a separator left behind when a parameter was removed.
         Parts.OfType<IFbLiteralToken>()
            .Where(lt => lt.LiteralTokenValue == FbLiteralTokenValueEnum.NormalListSeparator)
            .Select(lt => new Tuple<IFbLiteralToken, IFbParameterToken>(lt, GetPeerOf(lt, FbTokenDirectionEnum.Right) as IFbParameterToken))
            .Where(lpt => lpt.Item2 == null || lpt.Item2 == Parts.OfType<IFbParameterToken>().FirstOrDefault())
            .ToList()
            .ForEach(lpt => { Remove(lpt.Item1); });

         // Every parameter not already preceded by a separator gets one, except the first such
         // parameter, which follows the open literal. For example, [Id, Open, P1, P2, Close]
         // becomes [Id, Open, P1, Sep, P2, Close].
         Parts.OfType<IFbParameterToken>()
            .Select(pt => new Tuple<IFbParameterToken, IFbLiteralToken>(pt, GetPeerOf(pt, FbTokenDirectionEnum.Left) as IFbLiteralToken))
            .Select(plt => new Tuple<IFbParameterToken, IFbLiteralToken>(plt.Item1, plt.Item2 != null && plt.Item2.LiteralTokenValue == FbLiteralTokenValueEnum.NormalListSeparator ? plt.Item2 : null))
            .Where(plt => (plt.Item2 == null))           
            .Skip(1)
            .ToList().ForEach(plt => { Insert(IndexOf(plt.Item1), new FbLiteralToken() { LiteralTokenValue = FbLiteralTokenValueEnum.NormalListSeparator, UniqueIdentifier = Guid.NewGuid() }); });

         // Each parameter then fixes the punctuation of its own values.
         Parts.OfType<IFbParameterToken>().ToList().ForEach(pt => pt.UpdatePunctuation());
      }


      public override string GetStringValue() {
         // Always renders with parentheses and skips unassigned parameters: "SUM" with assigned
         // values a and b and one unassigned parameter gives "SUM(a,b)".
         return String.Format("{0}({1})",
            FunctionId,
            String.Join(",", Parameters.Where(p => !p.IsUnassigned).Select(vp => vp.GetStringValue()).ToArray()));
      }

      public void RemoveContentlessParameters() {
         // Values are pruned first, so HasContent on the next line is judged on the pruned
         // parameters.
         Parameters.ToList().ForEach(p => p.RemoveContentlessValues());
         Parameters.Where(p => !p.HasContent).ToList().ForEach(p => Remove(p));
      }

      public bool TryGetFieldFormatInfo(out string formatString, out FieldDataTypeEnum fieldDataType) {
         // Searches the whole subtree, nested functions included, and takes the first value whose
         // format string is not blank.
         IFbParameterValueToken fieldParameterValueToken = GetAllSubTokens().OfType<IFbParameterValueToken>().FirstOrDefault(pvt => !String.IsNullOrWhiteSpace(pvt.FormatString));
         if (fieldParameterValueToken != null) {
            formatString = fieldParameterValueToken.FormatString;
            fieldDataType = fieldParameterValueToken.FieldDataType;
            return true;
         }
         else {
            // The out values get defaults when nothing is found, because C# requires them to be
            // set on every path.
            formatString = null;
            fieldDataType = FieldDataTypeEnum.Unspecified;
            return false;
         }
      }

      public bool SetFieldFormatInfo(string formatString, FieldDataTypeEnum fieldDataType) {
         // Matches the first parameter anywhere in the subtree whose id starts with "FIELD"
         // ignoring case, such as "Field1" or "FIELDNAME". False is returned when there is no such
         // parameter or when it has no value token.
         IFbParameterToken fieldParameterToken = GetAllSubTokens().OfType<IFbParameterToken>().FirstOrDefault(pt => pt.ParameterId != null && pt.ParameterId.StartsWith("FIELD", StringComparison.InvariantCultureIgnoreCase));
         if (fieldParameterToken != null) {
            IFbParameterValueToken fieldParameterValueToken = fieldParameterToken.GetAllSubTokens().OfType<IFbParameterValueToken>().FirstOrDefault();
            if (fieldParameterValueToken != null) {
               fieldParameterValueToken.FormatString = formatString;
               fieldParameterValueToken.FieldDataType = fieldDataType;
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Returns a parameter whose parent is set to this token but which is not yet one of its
      /// parts; the caller must add or insert it.
      /// </summary>
      public IFbParameterToken CreateParameterToken() {
         FbParameterToken parameterToken = new FbParameterToken() {
            Values = new FbParameterValueToken[] { new FbParameterValueToken() { 
               ValueParts = new FbToken[] { new FbTextToken() { Text = null, UniqueIdentifier = Guid.NewGuid() } }, UniqueIdentifier = Guid.NewGuid() 
            }},
            UniqueIdentifier = Guid.NewGuid()
         };
         parameterToken.BuildParentHierarchy(this);  // this method basically sets the parent as this token...
         return parameterToken;
      }

      public void InsertNewParameter(IFbParameterToken parameterToken) {
         // Find the last unassigned parameter and insert the new parameter token ahead of it
         // If all parameters are assigned, then insert the token at the end of the parameter list
         IFbParameterToken unassignedParameterToken = Parameters.LastOrDefault(p => p.IsUnassigned);
         if (unassignedParameterToken != null) {
            Insert(IndexOf(unassignedParameterToken), parameterToken);
         }
         else {
            Add(parameterToken);
         }
         parameterToken.Parent = this;
      }
      public void InsertParameterAtIndex(IFbParameterToken parameterToken, int index)
      {
         // The index is bounded by the parameter count but is used as a position in the full part
         // list; any larger index appends instead.
         if (index <= Parameters.Count())
         {
            Insert(index, parameterToken);
         }
         else
         {
            Add(parameterToken);
         }
         parameterToken.Parent = this;
      }
      /// <summary>
      /// Runs after each setter that rebuilds parts, so a replacement that leaves no id, two ids,
      /// or an id off index 0 throws DataModelSanityException.
      /// </summary>
      protected override void SanityCheck() {
         var count = this.OfType<FbFunctionIdToken>().Count();
         if (count != 1 || this.IndexOf(this.OfType<FbFunctionIdToken>().First() ) != 0) {
            throw new DataModelSanityException("FbFunctionToken illegal state: no function id toke");
         }
      }

      #region "IBbFbDisposable"

      /// <summary>
      /// Declared with new, so it hides the base method and only forwards to it.
      /// </summary>
      public new void Dispose() {
         base.Dispose();
      }

      #endregion

   }
}
