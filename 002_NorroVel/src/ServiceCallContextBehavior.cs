using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;

namespace NorroVel
{
    /// <summary>
    /// Client endpoint behavior named in NorroVel.exe.config ("serviceCallContext"): a service call
    /// made from a window's thread runs without that thread's SynchronizationContext, which is
    /// given back when the reply arrives. Under Mono the WCF client otherwise waits for the window
    /// thread it is blocking and the call never returns.
    /// </summary>
    public class ServiceCallContextBehavior : BehaviorExtensionElement, IEndpointBehavior, IClientMessageInspector
    {
        /// <summary>The window thread's context, kept while its call runs (given back by a later reply if a call failed)</summary>
        [ThreadStatic]
        private static SynchronizationContext _Saved;

        public override Type BehaviorType
        {
            get { return typeof(ServiceCallContextBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new ServiceCallContextBehavior();
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            if (SynchronizationContext.Current != null)
                _Saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            SynchronizationContext.SetSynchronizationContext(_Saved);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
