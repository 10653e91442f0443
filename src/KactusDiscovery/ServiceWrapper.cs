using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Builds the WCF channel to the application server. direccion is the server's address as
    /// host:port and servicio the service's name; the channel goes over net.tcp, which carries the
    /// sessions that the contract requires.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string direccion, string servicio)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + direccion + "/" + servicio));
            this.Channel = factory.CreateChannel();
        }
    }
}
