// Under Mono, a blocking service call made on a thread with WinForms' synchronization context now and
// then stalls until its timeout: Mono's HttpWebRequest resumes reading the reply on the context of the
// thread that started it, and that thread waits for the reply. This endpoint behavior (the programs'
// .config turns it on) takes the context off the thread for the call and puts it back with the reply; after
// a call that fails, WinForms puts its own back with the next control the thread makes (the error's box).
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;

namespace Belsadex.Service
{
    public class NoSynchronizationContextBehavior : BehaviorExtensionElement, IEndpointBehavior, IClientMessageInspector
    {
        public override Type BehaviorType
        {
            get { return typeof(NoSynchronizationContextBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new NoSynchronizationContextBehavior();
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            return context;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            SynchronizationContext.SetSynchronizationContext((SynchronizationContext)correlationState);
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
