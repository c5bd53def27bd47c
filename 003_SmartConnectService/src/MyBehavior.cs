/*
 * Adds CORS response headers to a WCF service's REST replies. Put on the service class as an
 * attribute, the behavior hooks into host start-up and adds a message inspector to every endpoint
 * dispatcher. That inspector then stamps each reply without a SOAP envelope with allow-origin,
 * allow-methods and allow-headers values just before it is sent.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SmartConnectService
{
    /// <summary>
    /// 別ドメイン間通信問題を解決する属性: every answer of a webHttp (REST) endpoint carries the
    /// CORS headers, so a browser page from another origin may read it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MyBehavior : Attribute, IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// WCF calls this while opening the host, once the channel dispatchers exist. Each endpoint
        /// dispatcher gets its own inspector, so replies from every endpoint of the service, REST
        /// or SOAP, pass through it.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
            {
                foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
                {
                    endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsHeaderInspector());
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        class CorsHeaderInspector : IDispatchMessageInspector
        {
            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                // REST answers carry no SOAP envelope; SOAP answers are left as they are.
                if (reply == null || reply.Version != MessageVersion.None)
                {
                    return;
                }
                // Reusing a response property already on the reply keeps the status code and
                // headers the operation set. A new property starts at status 200 with no headers.
                HttpResponseMessageProperty property;
                if (reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out object value))
                {
                    property = (HttpResponseMessageProperty)value;
                }
                else
                {
                    property = new HttpResponseMessageProperty();
                    reply.Properties.Add(HttpResponseMessageProperty.Name, property);
                }
                // WebHeaderCollection.Add joins a value onto a header that already exists rather
                // than replacing it. So a value the operation set for one of these names is kept
                // alongside this one.
                property.Headers.Add("Access-Control-Allow-Origin", "*");
                property.Headers.Add("Access-Control-Allow-Methods", "GET, POST, PUT, DELETE, OPTIONS");
                property.Headers.Add("Access-Control-Allow-Headers", "Content-Type, Accept");
            }
        }
    }
}
