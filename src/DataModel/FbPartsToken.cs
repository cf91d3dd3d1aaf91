using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Talrotro.FunctionBuilder.Model.Enumerations;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    /// <summary>An abstrat class that extends <see cref="FbToken"/> with a list of <see cref="IFbToken"/>s, called "Parts".</summary>
    /// <typeparam name="T">The <see cref="Type"/> of the Parts contained in this <see cref="FbToken"/>.</typeparam>
	public abstract class FbPartsToken<T> : FbToken, IList<T>, IFbPartsToken<T> where T : IFbToken
    {
        #region fields
        /// <summary>
        /// The initializer and the constructor both assign this field, so the constructor's list
        /// replaces the first one.
        /// </summary>
        private readonly List<T> _parts = new List<T>();
        #endregion

        #region construction
		/// <summary>Creates a new instance of the <see cref="FbPartsToken{T}"/> class.</summary>
        public FbPartsToken()
        {
            _parts = new List<T>();
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the Parts that make up this Token
        /// </summary>
        public IEnumerable<T> Parts
        {
            get { return this; }
            set
            {
                // The new parts are read before the clear, so a view over this token's own parts
                // keeps its matches. Clear removes the children without disposing them or
                // clearing their Parent. Callers own any tokens they drop.
                var newParts = value.ToList();
                this.Clear();
                newParts.ForEach(this.Add);
                this.SanityCheck();
            }
        }

        /// <summary>
        /// Get a value that indicates whether ANY of the parts are edit
        /// </summary>
        public bool PartIsEdit => _parts.Any(p => p.IsEdit);

        /// <summary>Gets a value that indicates whether this <see cref="FbPartsToken{T}"/> is selectable.</summary>
        /// <remarks>
        /// If this FbUnit is selectable, navigation using the arrow keys will not be interpreted as having to move up and down
        /// the visual hierarchy.  This is a long winded way of saying that selectability is a style.
        /// </remarks>
        public override bool IsSelectable => true;

        /// <summary>Gets a value that indicates whether this <see cref="FbPartsToken{T}"/> has any children.</summary>
        public override bool HasChildren => _parts.Count > 0;

        #endregion
              
        #region public Methods
        /// <summary>
        /// Gets a peer FbToken, if one exists, in the specifed direction in the children
        /// of this FbUnit
        /// </summary>
        /// <param name="childToken"></param>
        /// <param name="fbTokenDirection"></param>
        /// <returns></returns>
        public override IFbToken GetSelectablePeerOf(IFbToken childToken, FbTokenDirectionEnum fbTokenDirection)
        {
            if (childToken == null) { throw new ArgumentNullException("childToken"); }
            // Only a direct child of type T is accepted. Type mismatch and non-membership are
            // caller errors, not a null result.
            if (!(childToken is T))
            {
                throw new InvalidOperationException(
                                    $"childToken type ({childToken.GetType().Name}) is incorrect for this FbPartsToken<{typeof(T).Name}>");
            }

            // The peer list holds selectable children only, so an unselectable childToken has no
            // index and throws below.
            var peers = this.Where(t => t.IsSelectable).ToList();
            int peerIndex = peers.IndexOf((T) childToken);
            if (peerIndex < 0)
            {
                throw new InvalidOperationException("childToken is not a member of this FbPartsToken");
            }

            IFbToken rv = null;

            if (fbTokenDirection == FbTokenDirectionEnum.Left)
            {
                if (peerIndex > 0)
                {
                    // This steps one past the child in the given direction. The loop in
                    // SeekFromChildForSelectable stops at the list bounds, so the edges yield
                    // null.
                    rv = SeekFromChildForSelectable(peers, peerIndex, -1);
                }
            }
            else if (fbTokenDirection == FbTokenDirectionEnum.Right)
            {
                if (peerIndex < peers.Count - 1)
                {
                    rv = SeekFromChildForSelectable(peers, peerIndex, 1);
                }
            }
            else if (fbTokenDirection == FbTokenDirectionEnum.LeftMost)
            {
                Type childTokenType = childToken.GetType();
                // LeftMost prefers the first peer of the child's exact runtime type. Otherwise it
                // takes the first selectable peer after index 0.
                List<T> matchingPeersOfSameType = peers.Where(ct => ct.GetType() == childTokenType).ToList();

                if (matchingPeersOfSameType.Any() && matchingPeersOfSameType.First().IsSelectable)
                {
                    rv = matchingPeersOfSameType.First();
                }
                else
                {
                    rv = SeekFromChildForSelectable(peers, 0, 1);
                }

                // If the LeftMost choice is a parameter token, the result falls back to the very
                // first selectable peer.
                if (rv is IFbParameterToken)
                {
                    rv = peers[0];
                }
            }
            else if (fbTokenDirection == FbTokenDirectionEnum.RightMost)
            {
                // RightMost assumes peers is non-empty. That holds here because childToken was
                // found in it.
                rv = peers[peers.Count - 1];
            }

            var fbBlobToken = rv as IFbBlobToken;
            // A hidden blob is skipped by searching on from it toward the inside: Left and Right
            // keep their direction, RightMost goes on Left and LeftMost goes on Right.
            if (fbBlobToken != null && !fbBlobToken.IsVisible)
            {
                return GetSelectablePeerOf(fbBlobToken,
                    fbTokenDirection == FbTokenDirectionEnum.RightMost ? FbTokenDirectionEnum.Left
                    : fbTokenDirection == FbTokenDirectionEnum.LeftMost ? FbTokenDirectionEnum.Right : fbTokenDirection);
            }

            if (rv != null && !rv.IsSelectable)
            {
                rv = null;
            }

            return rv;
        }

        /// <summary>
        /// Gets a peer FbToken, if one exists, in the specifed direction in the children
        /// of this FbUnit
        /// </summary>
        /// <param name="childToken"></param>
        /// <param name="fbTokenDirection"></param>
        /// <returns></returns>
        public IFbToken GetPeerOf(IFbToken childToken, FbTokenDirectionEnum fbTokenDirection)
        {
            if (childToken == null) { throw new ArgumentNullException("childToken"); }
            if (!(childToken is T))
            {
                throw new InvalidOperationException(
                                    $"childToken type ({childToken.GetType().Name}) is incorrect for this FbPartsToken<{typeof(T).Name}>");
            }

            // Unlike GetSelectablePeerOf, this uses all children regardless of selectability and
            // does no blob or visibility handling.
            var peers = this.ToList();
            int peerIndex = peers.IndexOf((T)childToken);
            if (peerIndex < 0)
            {
                throw new InvalidOperationException("childToken is not a member of this FbPartsToken");
            }

            IFbToken rv = null;

            if (fbTokenDirection == FbTokenDirectionEnum.Left)
            {
                if (peerIndex > 0)
                {
                    rv = (peers[peerIndex - 1]);
                }
            }
            else if (fbTokenDirection == FbTokenDirectionEnum.Right)
            {
                if (peerIndex < peers.Count - 1)
                {
                    rv = (peers[peerIndex + 1]);
                }
            }
            else if (fbTokenDirection == FbTokenDirectionEnum.LeftMost)
            {
                rv = (peers[0]);
            }
            else if (fbTokenDirection == FbTokenDirectionEnum.RightMost)
            {
                rv = (peers[peers.Count - 1]);
            }           

            return rv;
        }

        /// <summary>Visits this <see cref="IFbToken"/> and all other <see cref="IFbToken"/>s contained within this FbUnit to an optional lambda function.</summary>
        /// <param name="visitor">An optional lambda method to execute againt each child token.</param>
        /// <returns>False, if the visitor returned false, otherwise true.</returns>
        public override bool Accept(Func<IFbToken, bool> visitor)
        {
            // Visit this FbToken and stop visiting if visitor returns false;
            if (!visitor(this)) return false;
            
            // Visit all of this FbUnit's children
            return _parts.All(p => p.Accept(visitor));
        }

        #region Building of Parents
        /// <summary>Sets the parent for this IFbToken to the passed-in parent and then sets the parent for all of this token's children.</summary>
        /// <param name="parent">Sets the parent of this token.</param>
        public override void BuildParentHierarchy(IFbToken parent)
        {
            // Set the parent value for this Token
            base.BuildParentHierarchy(parent);

            // Set the parent value for all of this FbUnit's children. NOTE: All children must implement IFbToken.
            _parts.ForEach(p => p.BuildParentHierarchy(this));
        }
        #endregion
         
        /// <summary>Gets the first FbFunctionToken among the parts of this token.</summary>
        /// <returns>The first FbFunctionToken among the parts of this token.</returns>
        public IFbFunctionToken GetFirstFbFunctionToken()
        {
            return _parts.FirstOrDefault(p => p is IFbFunctionToken) as IFbFunctionToken;
        }

        /// <summary>Gets the first FbTextToken among the parts of this token.</summary>
        /// <returns>The first FbTextToken among the parts of this token.</returns>
        public IFbTextToken GetFirstFbTextToken()
        {
            return _parts.FirstOrDefault(p => p is IFbTextToken) as IFbTextToken;
        }

        /// <summary>Gets the first FbToken among this token's hierarchy, including itself, that matches a given predicate</summary>
        /// <param name="predicate">A method to determine if a given FbToken matches a criteria.</param>
        /// <returns>The first FbToken among this token's hierarchy, including itself, that matches a given predicate, if any match. Otherwise null.</returns>
        public IFbToken GetFirstMatchingToken(Predicate<IFbToken> predicate)
        {
            IFbToken rv = null;

            // The visitor returns false on the first match, which stops the depth-first pre-order
            // walk. The result is the first match in document order, including this token itself.
            Accept(t =>
            {
                if (predicate(t))
                {
                    rv = t;
                    return false;
                }

                return true;
            });

            return rv;
        }

        /// <summary>Gets all the FbTokens among this token's hierarchy, including itself, that matches a given predicate</summary>
        /// <param name="predicate">A method to determine if a given FbToken matches a criteria.</param>
        /// <returns>Al the FbTokens among this token's hierarchy, including itself, that matches a given predicate</returns>
        public IEnumerable<IFbToken> GetMatchingTokens(Predicate<IFbToken> predicate)
        {
            var rv = new List<IFbToken>();
            Accept(t => { if (predicate(t)) { rv.Add(t); } return true; });

            return rv.AsEnumerable();
        }

        /// <summary>Unmarks all FbToken among this token's hierarchy, including itself.</summary>
        public void UnmarkAll()
        {
            Accept(t =>
            {
                t.IsMarked = false;
                return true;
            });
        }

        /// <summary>Set all FbTokens among this token's hierarchy, including itself, to not be selected.</summary>
        public void UnselectAll()
        {
            Accept(t =>
                {
                    t.IsSelected = false;
                    t.IsEdit = false;
                    return true;
                });
        }

        /// <summary>Set all FbTokens among this token's hierarchy, including itself, to not be editable.</summary>
        public void UnEditAll()
        {
            Accept(t => { t.IsEdit = false; return true; });
        }

        /// <summary>Sets all FbTokens among this token's hierarchy, including itself, to not be focused.</summary>
        public void UnFocusAll()
        {
            Accept(t => { t.IsFocus = false; return true; });
        }

        /// <summary>Sets all FbTokens among this token's hierarchy, including itself, to not to show a prompt</summary>
        public void UnShowMenuAll()
        {
            Accept(t => { t.IsShowMenu = false; return true; });
        }

        /// <summary>
        /// Remove empty text tokens in the FbParameterToken
        /// </summary>
        public void RemoveEmptyTokens()
        {
            var fb = this.GetFirstFbFunctionToken();
            fb?.RemoveContentlessParameters();
        }

        /// <summary>
        /// Remove multiple tokens
        /// </summary>
        public void RemoveAll(IEnumerable<T> tokens)
        {
            // The tokens are snapshotted first, so passing a live view of this collection (such as
            // Overrides) is allowed.
            tokens.ToList().ForEach(t => this.Remove(t));
        }

        /// <summary>Sets a given token as selected.</summary>
        /// <param name="token">The token to set as selected.</param>
        public void Select(IFbToken token)
        {
            // All selection and edit flags in the subtree are cleared first. A null token or one
            // outside the subtree leaves nothing selected.
            this.UnselectAll();

            if (token != null)
            {
                this.Accept(t =>
                    {
                        // This is reference identity, not equality. An unselectable target is
                        // silently skipped instead of throwing in the IsSelected setter.
                        if (t.IsSelectable && ReferenceEquals(t, token))
                        {
                            t.IsSelected = true;
                        }

                        return true;
                    });
            }
        }

        /// <summary>Gets all tokens among this token's hierarchy, including itself.</summary>
        public IEnumerable<IFbToken> GetAllSubTokens()
        {
            var rv = new List<IFbToken>();

            this.Accept(t => { rv.Add(t); return true; });

            return rv.AsEnumerable();
        }

        /// <summary>Sets the FbUnit's string value.</summary>
        /// <param name="s">The string value to set.</param>
        public virtual void SetStringValue(string s)
        {
            // The whole string goes to the first text part and later text parts are blanked.
            // Function parts are untouched. With no text parts this does nothing.
            if (this.OfType<IFbTextToken>().Any())
            {
                this.OfType<IFbTextToken>().First().Text = s;
                this.OfType<IFbTextToken>().Skip(1).ToList().ForEach(p => p.Text = string.Empty);
            }
        }
        #endregion

        #region private methods
        private IFbToken SeekFromChildForSelectable(List<T> childTokens, int startIndex, int directionOffset)
        {            
            IFbToken rv = null;
            // The walk starts one step away from startIndex. A directionOffset of 0 would loop
            // forever when the element there is unselectable.
            for (int ix = startIndex + directionOffset; ix >= 0 && ix < childTokens.Count; ix += directionOffset)
            {
                IFbToken peer = childTokens[ix];
                if (peer.IsSelectable)
                {
                    rv = peer;
                    break;
                }
            }

            return rv;
        }
        #endregion
        
        #region IDisposable implementation
        /// <summary>Clears all child tokens, nulls the parent, and marks the object as disposed.</summary>
        public new void Dispose()
        {
            base.Dispose();

            // Children are disposed recursively before the list is cleared, which clears their
            // Parent links.
            _parts.ForEach(p => p.Dispose());
            _parts.Clear();
        }
        #endregion

        #region IList<T> Implementation
        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1" />.
        /// </summary>
        /// <param name="item">The object to add to the <see
        /// cref="T:System.Collections.Generic.ICollection`1" />.
        /// </param>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.ICollection`1" />
        /// is read-only.
        /// </exception>
        public void Add(T item)
        {
            // Add does not set item.Parent. The parent hierarchy is rebuilt separately by
            // BuildParentHierarchy.
            this._parts.Add(item);
        }

        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1" />.
        /// </summary>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.ICollection`1" />
        /// is read-only.
        /// </exception>
        public void Clear()
        {
            this._parts.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1" />
        /// contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the <see
        /// cref="T:System.Collections.Generic.ICollection`1" />.
        /// </param>
        /// <returns>
        /// True if <paramref name="item" /> is found in the <see
        /// cref="T:System.Collections.Generic.ICollection`1" />; otherwise, false.
        /// </returns>
        public bool Contains(T item)
        {
            return this._parts.Contains(item);
        }

        /// <summary>
        /// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1" />
        /// to an <see cref="T:System.Array" />, starting at a particular <see
        /// cref="T:System.Array" />
        /// index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="T:System.Array" /> that is the
        /// destination of the elements copied from <see
        /// cref="T:System.Collections.Generic.ICollection`1" />.
        /// The <see
        /// cref="T:System.Array" />
        /// must have zero-based indexing.
        /// </param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array" /> at which
        /// copying begins.
        /// </param>
        /// <exception cref="T:System.ArgumentNullException">
        /// <paramref name="array" />
        /// is null.
        /// </exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="arrayIndex" /> is less than 0.
        /// </exception>
        /// <exception cref="T:System.ArgumentException">
        /// <paramref name="array" /> is multidimensional.
        /// -or-
        /// The number of
        /// elements in the source <see cref="T:System.Collections.Generic.ICollection`1" />
        /// is
        /// greater than the available space from <paramref name="arrayIndex" />
        /// to the end of the
        /// destination <paramref name="array" />.
        /// -or-
        /// Type <paramref name="T" />
        /// cannot be cast automatically to the type of the destination <paramref
        /// name="array" />.
        /// </exception>
        public void CopyTo(T[] array, int arrayIndex)
        {
            this._parts.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1" />.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1" />
        /// .
        /// </returns>
        public int Count => this._parts.Count;

        /// <summary>
        /// Gets a value indicating whether the <see
        /// cref="T:System.Collections.Generic.ICollection`1" /> is read-only.
        /// </summary>
        /// <returns>
        /// True if the <see cref="T:System.Collections.Generic.ICollection`1" /> is read-only;
        /// otherwise, false.
        /// </returns>
        public bool IsReadOnly => false;

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see
        /// cref="T:System.Collections.Generic.ICollection`1" />.
        /// </summary>
        /// <param name="item">The object to remove from the <see
        /// cref="T:System.Collections.Generic.ICollection`1" />.
        /// </param>
        /// <returns>
        /// True if <paramref name="item" /> was successfully removed from the <see
        /// cref="T:System.Collections.Generic.ICollection`1" />; otherwise,
        /// false. This method also returns false if
        /// <paramref name="item" />
        /// is not found in the original <see
        /// cref="T:System.Collections.Generic.ICollection`1" />.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.ICollection`1" />
        /// is read-only.
        /// </exception>
        public bool Remove(T item)
        {
            return this._parts.Remove(item);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<T> GetEnumerator()
        {
            return this._parts.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to
        /// iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._parts.GetEnumerator();
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1" />.
        /// </summary>
        /// <returns>
        /// The index of <paramref name="item" /> if found in the list; otherwise, -1.
        /// </returns>
        /// <param name="item">The object to locate in the <see
        /// cref="T:System.Collections.Generic.IList`1" />.
        /// </param>
        public int IndexOf(T item)
        {
            return this._parts.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1" /> at
        /// the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item" />
        /// should be inserted.
        /// </param>
        /// <param name="item">The object to insert into the <see
        /// cref="T:System.Collections.Generic.IList`1" />.
        /// </param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index" />
        /// is not a valid index in the <see
        /// cref="T:System.Collections.Generic.IList`1" />.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.IList`1" />
        /// is read-only.
        /// </exception>
        public void Insert(int index, T item)
        {
            this._parts.Insert(index, item);
        }

        /// <summary>
        /// Removes the <see cref="T:System.Collections.Generic.IList`1" /> item at the
        /// specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.
        /// </param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index" />
        /// is not a valid index in the <see
        /// cref="T:System.Collections.Generic.IList`1" />.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The <see cref="T:System.Collections.Generic.IList`1" />
        /// is read-only.
        /// </exception>
        public void RemoveAt(int index)
        {
            this._parts.RemoveAt(index);
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <returns>
        /// The element at the specified index.
        /// </returns>
        /// <param name="index">The zero-based index of the element to get or set.
        /// </param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index" />
        /// is not a valid index in the <see
        /// cref="T:System.Collections.Generic.IList`1" />.
        /// </exception>
        /// <exception cref="T:System.NotSupportedException">
        /// The property is set and the <see
        /// cref="T:System.Collections.Generic.IList`1" />
        /// is read-only.
        /// </exception>
        public T this[int index]
        {
            get { return this._parts[index]; }
            set { this._parts[index] = value; }
        }
        #endregion
    }
}
