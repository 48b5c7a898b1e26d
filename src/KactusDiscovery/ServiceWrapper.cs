/*
 * Opens a WCF client channel for contract T over net.tcp with security off, at an address built
 * from server, port and T's type name.
 */
using System.ServiceModel;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        #region Definiciones

        public T Channel { get; private set; }

        #endregion

        #region Construction

        public ServiceWrapper(string pStServidor, string pStPuerto)
        {
            var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                                                new EndpointAddress("net.tcp://" + pStServidor + ":" + pStPuerto + "/" + typeof(T).Name));
            Channel = factory.CreateChannel();
        }

        #endregion
    }
}
