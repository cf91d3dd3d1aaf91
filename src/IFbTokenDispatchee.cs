using Talrotro.FunctionBuilder.Model.DataModel;

namespace Talrotro.FunctionBuilder.Model
{
    /// <summary>
    /// This is a "reverse" visitor interface.
    /// Classes that implement this interface are passed as a parameter to the Dispatch method of a token,
    /// which passes itself back to the dispatchee through the matching Receive overload.  This allows the 
    /// framework to call the appropriate reciever based on the type of token being visited.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IFbTokenDispatchee<T>
    {
        /// <summary>
        /// Tokens call the overload that matches their own interface type; the IFbToken overload
        /// catches every type without a more specific one.
        /// </summary>
        void Receive(IFbTokenHierarchy token, T parameter);
        void Receive(IFbFunctionToken token, T parameter);
        void Receive(IFbFunctionIdToken token, T parameter);
        void Receive(IFbParameterToken token, T parameter);
        void Receive(IFbParameterValueToken token, T parameter);
        void Receive(IFbBlobToken token, T parameter);
        void Receive(IFbTextToken token, T parameter);
        void Receive(IFbToken token, T parameter);
    }

}
