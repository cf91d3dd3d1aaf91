using System;
using System.Collections.Generic;
using System.Linq;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    using Talrotro.FunctionBuilder.Model;
    using Talrotro.FunctionBuilder.Model.Enumerations;
    using Talrotro.FunctionBuilder.Common.Errors;
    using Talrotro.FunctionBuilder.Common;
    using Talrotro.FunctionBuilder.Common.Data;

    /// <summary>
    /// Root member of the Function builder data model.
    /// </summary>
    public class FbTokenHierarchy : FbPartsToken<IFbToken>, IFbTokenHierarchy
    {
        /// <summary>
        /// Builds a hierarchy holding one empty function token, with parents and unique identifiers
        /// already set.
        /// </summary>
        public static IFbTokenHierarchy CreateInitializedHierarchyWithFunctionToken()
        {
            IFbTokenHierarchy result = new FbTokenHierarchy();
            IFbFunctionToken functionToken = new FbFunctionToken();
            result.Add(functionToken);

            // Parents are set before identifiers; the identifier walk only needs the children
            // added, but callers expect both to be ready on return.
            result.SetParents();
            result.InitializeUniqueIdentifiers();

            return result;
        }

        #region Overrides

        /// <summary>
        /// Hierarchy is never selectable
        /// </summary>
        public override bool IsSelectable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Setting this replaces every member: the value is read, the collection is cleared, then
        /// each value is added in order, then checked.
        /// </summary>
        public IEnumerable<IFbToken> Members
        {
            get
            {
                return this.AsEnumerable();
            }
            set
            {
                // The incoming sequence is copied to a list before the clear, so a value that
                // enumerates this hierarchy itself is read in full.
                var members = value.ToList();
                this.Clear();
                members.ForEach(this.Add);
                // Parents and unique identifiers are not reset here; call SetParents and
                // InitializeUniqueIdentifiers afterwards when new tokens were added.
                this.SanityCheck();
            }
        }

        /// <summary>
        /// A further hierarchy chained after this one; walks and parent setting continue into it
        /// when it is not null.
        /// </summary>
        public IFbTokenHierarchy ChildHierarchy
        {
            get;
            set;
        }

        /// <summary>
        /// The primary interface type the class implements.
        /// </summary>
        public override Type PrimaryInterfaceType
        {
            get
            {
                return typeof(IFbTokenHierarchy);
            }
        }

        /// <summary>
        /// Called on the root (hierarchy) element of the model, and passed through to child models. Each element in tree will be passed to the visitor. If visitor returns true
        /// Then the traversal will continue to child elements, otherwise, it will stop.  The walk is accomplished through a post order traversal.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override bool Accept(Func<IFbToken, bool> visitor)
        {
            // The chained hierarchy is visited only after this tree's walk returns true, so a
            // visitor that stops early never reaches it.
            return base.Accept(visitor) && (ChildHierarchy == null || ChildHierarchy.Accept(visitor));
        }

        /// <summary>
        /// Passes self to the dispatchee as the generic call for a hierarchy.  The dispatchee should handle the remainder of the traversal through calling traverse at the appropriate times.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dispatchee"></param>
        /// <param name="parameter"></param>
        public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter)
        {
            dispatchee.Receive(this, parameter);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the UniqueIdentifier property at all levels of the tree that don't already have such an identifier.
        /// This is useful when, for example, the tree is deserialized from xml.
        /// </summary>
        public void InitializeUniqueIdentifiers()
        {
            // Only tokens whose identifier is Guid.Empty get a new one, so identifiers already
            // present, for example after loading, are kept.
            this.Accept((IFbToken t) =>
            {
                if (t.UniqueIdentifier == Guid.Empty)
                {
                    t.UniqueIdentifier = Guid.NewGuid();
                }
                return true;
            });
        }

        /// <summary>
        /// Sets the Parent property at all levels of the tree, creating a reverse hierarchy.  Also sets the chained-in hierarchies at their respective levels of the tree.
        /// </summary>
        public void SetParents()
        {
            // The root gets a null parent; the chained hierarchy gets this hierarchy as its
            // parent.
            this.BuildParentHierarchy(null);

            if (this.ChildHierarchy != null)
            {
                this.ChildHierarchy.BuildParentHierarchy(this);
            }
        }

        /// <summary>
        /// Returns every token in this tree and any chained hierarchy that is of type T, in the
        /// order the walk reaches them; empty when none match.
        /// </summary>
        public IEnumerable<T> GetTokensOfType<T>() where T : class
        {
            List<T> tokens = new List<T>();

            this.Accept((IFbToken t) =>
            {
                if (t is T)
                {
                    tokens.Add(t as T);
                }
                return true;
            });

            return tokens.AsEnumerable();
        }

        /// <summary>
        /// Returns the first selected token the walk reaches, or null when none is selected; the
        /// walk stops at the first match.
        /// </summary>
        public IFbToken GetSelectedFbToken()
        {
            IFbToken rv = null;

            this.Accept((IFbToken t) =>
            {
                if (t.IsSelected)
                {
                    rv = t;
                    return false;
                }
                else
                {
                    return true;
                }
            });

            return rv;
        }

        /// <summary>
        /// Only text tokens count; a token with IsEdit set that is not a text token is passed over.
        /// </summary>
        public IFbTextToken GetIsEditFbToken()
        {
            IFbTextToken rv = null;

            this.Accept((IFbToken t) =>
            {
                if (t.IsEdit && t is IFbTextToken)
                {
                    rv = t as IFbTextToken;
                    return false;
                }
                else
                {
                    return true;
                }
            });

            return rv;
        }

        /// <summary>
        /// Returns the first marked token the walk reaches, or null when none is marked.
        /// </summary>
        public IFbToken GetMarkedFbToken()
        {
            IFbToken rv = null;

            this.Accept((IFbToken t) =>
            {
                if (t.IsMarked)
                {
                    rv = t;
                    return false;
                }
                else
                {
                    return true;
                }
            });

            return rv;
        }

        /// <summary>
        /// Returns the token with the given identifier, or null. Passing Guid.Empty matches any
        /// token that still has no identifier.
        /// </summary>
        public IFbToken GetFbToken(Guid uniqueIdentifier)
        {
            IFbToken rv = null;

            this.Accept((IFbToken t) =>
            {
                if (t.UniqueIdentifier == uniqueIdentifier)
                {
                    rv = t;
                    return false;
                }
                else
                {
                    return true;
                }
            });

            return rv;
        }

        /// <summary>
        /// Walks tree calling SetShowParameterPrompts on all function tokens.
        /// </summary>
        public void SetShowParameterPrompts()
        {
            this.Accept((IFbToken t) =>
            {
                IFbFunctionToken ft = t as IFbFunctionToken;

                if (ft != null)
                {
                    ft.SetShowParameterPrompts();
                }

                return true;
            });
        }

        /// <summary>
        /// Works from GetAllSubTokens rather than Accept, so whether the chained hierarchy is
        /// covered depends on that method. The list is taken before any update runs.
        /// </summary>
        public void UpdatePunctuation()
        {
            this.GetAllSubTokens().OfType<IFbFunctionToken>().ToList().ForEach(ft =>
            {
                ft.UpdatePunctuation();
            });
        }

        #endregion

        #region Legacy Formula Printing Methods

        /// <summary>
        /// Returns the full text of the formula.
        /// </summary>
        /// <returns></returns>
        public override string GetStringValue()
        {
            // Joins the text of the direct members with no separator; the chained hierarchy is not
            // included.
            return string.Join("", this.Select(vp => vp.GetStringValue()).ToArray());
        }

        #endregion
    }
}
