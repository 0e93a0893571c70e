/*
 * Declares an attribute that can be put on a service operation and that also registers as a WCF
 * operation behavior. All four IOperationBehavior methods are empty, so it adds no binding
 * parameters, changes no client or dispatch setup and does no validation. Its only effect is being
 * present on the operation.
 */
#region NameSpaces
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
#endregion NameSpaces

namespace com.dranelio.url.v6.cors
{
    public class CorsEnabledAttribute : System.Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
            // Intentionally left empty
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
            // Intentionally left empty
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            // Intentionally left empty
        }

        public void Validate(OperationDescription operationDescription)
        {
            // Intentionally left empty
        }
    }
}
