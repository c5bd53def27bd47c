/*
 * Typed WCF duplex proxy. Each IDuplexService operation, in both blocking and Task form, passes
 * its argument unchanged to the channel that DuplexClientBase creates. The object wrapped in the
 * InstanceContext receives the calls the service sends back.
 */
namespace WpfSmartConnect.ServiceReference1
{
    /// <summary>
    /// The duplex proxy: the callback instance (the main window) gets the service's pushes. The
    /// endpoint comes from app.config ("ServiceReference1.IDuplexService"); callers set its address.
    /// </summary>
    public class DuplexServiceClient : System.ServiceModel.DuplexClientBase<IDuplexService>, IDuplexService
    {
        public DuplexServiceClient(System.ServiceModel.InstanceContext callbackInstance) :
                base(callbackInstance)
        {
        }

        /// <summary>
        /// This overload takes the binding and address from code instead of from a configured
        /// endpoint.
        /// </summary>
        public DuplexServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(callbackInstance, binding, remoteAddress)
        {
        }

        /// <summary>
        /// Nothing is caught here, so faults and communication exceptions from the channel reach
        /// the caller unchanged.
        /// </summary>
        public void Regist(string name)
        {
            base.Channel.Regist(name);
        }

        public System.Threading.Tasks.Task RegistAsync(string name)
        {
            return base.Channel.RegistAsync(name);
        }

        public void UnRegist(string name)
        {
            base.Channel.UnRegist(name);
        }

        public System.Threading.Tasks.Task UnRegistAsync(string name)
        {
            return base.Channel.UnRegistAsync(name);
        }

        public void KeepAlive(string name)
        {
            base.Channel.KeepAlive(name);
        }

        /// <summary>
        /// Returns the channel's Task as is, so a failure surfaces only when the caller awaits it.
        /// </summary>
        public System.Threading.Tasks.Task KeepAliveAsync(string name)
        {
            return base.Channel.KeepAliveAsync(name);
        }
    }
}
