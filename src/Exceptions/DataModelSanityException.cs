/*
 * Adds nothing to Exception but a message-only constructor, which gives callers a distinct type to
 * catch.
 */
using System;

namespace Talrotro.FunctionBuilder.Model.Exceptions
{
    public class DataModelSanityException : Exception
    {
        #region Constructors and Destructors

        public DataModelSanityException(string message)
            : base(message)
        {
        }

        #endregion
    }
}
