using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Xunit;

namespace KnmDpconBD.Tests
{
    public class KnmDpconTests
    {
        #region Sin servidor

        [Fact]
        public void ProgramLogin_sin_servidor_devuelve_el_error_de_conexion()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var dpcon = new KnmDpcon();
            dpcon.Set_Appserver("localhost", puerto.ToString());

            object data;
            string error;
            Assert.Equal(0, dpcon.ProgramLogin(new object[] { "admin", "clave" }, out data, out error));
            Assert.Equal(0, data);
            Assert.Contains("net.tcp://localhost:" + puerto + "/IKnmDpconWCF", error);

            var ex = Assert.Throws<COMException>(() => dpcon.BuscarFechaServidor());
            Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", ex.Message);
        }

        #endregion
    }
}
