/*
 * Runs the KnmDpcon client against the in-process server that Program.Start opens on a free
 * loopback port. The tests cover the login results, the error before login, new logins after the
 * server drops idle sessions, MIDAS rows and parameters, a call that outlasts its timeout, and the
 * Kactus calls. Sesion keeps rows and parameters in static fields, so every listener in the
 * process shares them. For that reason each test writes under its own provider name.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using KactusServer;
using Xunit;

namespace KnmDpconBD.Tests
{
    public class KnmDpconTests
    {
        #region Definiciones

        /// <summary>
        /// The tests expect the client's COMException messages to end with this text when no
        /// session can be used or a reply times out.
        /// </summary>
        const string Inactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        /// <summary>
        /// Port 0 lets the system pick a free port, and idle 0 sets no read timeout, so this
        /// server's sessions never lapse. As a static initializer it starts once for the whole
        /// class.
        /// </summary>
        private static readonly int Puerto = Puerto_de(Program.Start(0, 0));

        private static int Puerto_de(TcpListener listener)
        {
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// The login result is ignored, so the client is returned even after a refused login, as
        /// the lapsed-session test needs.
        /// </summary>
        private static KnmDpcon Conectar(int puerto, string usuario)
        {
            var dpcon = new KnmDpcon();
            dpcon.Set_Appserver("localhost", puerto.ToString());
            object data;
            string error;
            dpcon.ProgramLogin(new object[] { usuario }, out data, out error);
            return dpcon;
        }

        #endregion

        #region Sesion

        [Fact]
        public void ProgramLogin_sin_servidor_devuelve_el_error_de_conexion()
        {
            // Binding port 0 and then stopping leaves a port that was free a moment ago and now
            // has no listener, so the connection is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var puerto = Puerto_de(listener);
            listener.Stop();

            var dpcon = new KnmDpcon();
            dpcon.Set_Appserver("localhost", puerto.ToString());

            object data;
            string error;
            // The expected result is code 1, data 0 and an error that names the endpoint built
            // from host, port and contract name. After that, calls are expected to fail with the
            // inactivity text.
            Assert.Equal(1, dpcon.ProgramLogin(new object[] { "admin", "clave" }, out data, out error));
            Assert.Equal(0, data);
            Assert.Contains("net.tcp://localhost:" + puerto + "/IKnmDpconWCF", error);

            var ex = Assert.Throws<COMException>(() => dpcon.BuscarFechaServidor());
            Assert.EndsWith(Inactividad, ex.Message);
        }

        [Fact]
        public void ProgramLogin_devuelve_los_datos_o_el_error_y_sin_login_no_hay_llamadas()
        {
            var dpcon = new KnmDpcon();
            dpcon.Set_Appserver("localhost", Puerto.ToString());
            object data;
            string error;

            // The server's dispatcher rejects every operation except ProgramLogin until a login
            // succeeds. That fault text comes back as the COMException message.
            var ex = Assert.Throws<COMException>(() => dpcon.BuscarFechaServidor());
            Assert.Equal("Sesion no iniciada", ex.Message);

            // An empty user is refused without starting the session, and a later login on the same
            // client still succeeds and echoes its input.
            Assert.Equal(1, dpcon.ProgramLogin(new object[] { "" }, out data, out error));
            Assert.Equal("Usuario requerido", error);

            Assert.Equal(0, dpcon.ProgramLogin(new object[] { "admin", "clave" }, out data, out error));
            Assert.Equal(new object[] { "admin", "clave" }, data);
            Assert.Equal("", error);
            dpcon.Dispose();
        }

        [Fact]
        public void Sesion_vencida_reconecta_con_los_datos_del_login()
        {
            // Idle 1 makes each server session drop its connection after one second without a
            // request. The two-second sleep lets all four sessions lapse, including the refused
            // one.
            var puerto = Puerto_de(Program.Start(0, 1));
            var sql = Conectar(puerto, "admin");
            var registros = Conectar(puerto, "admin");
            var fecha = Conectar(puerto, "admin");
            var sinUsuario = Conectar(puerto, "");
            object ownerData = null, parametros = DBNull.Value, data;
            int errores, recsOut;
            string error;
            sql.AS_ApplyUpdates("VENCIDA", "fila", 0, out errores, ref ownerData);

            Thread.Sleep(2000);

            // After the lapse, EjecutarSQL and AS_GetRecords are expected to log in again with the
            // stored login data and succeed, and the row written before the lapse is still there.
            // BuscarFechaServidor is expected to fail with the inactivity text. The client whose
            // login was refused is expected to get the refusal text.
            Assert.Equal(0, sql.EjecutarSQL(new object[] { "SELECT 1" }, out data, out error));
            Assert.Equal(new object[] { "SELECT 1" }, data);
            Assert.Equal(new object[] { "fila" }, registros.AS_GetRecords("VENCIDA", -1, out recsOut, 0, null, ref parametros, ref ownerData));
            Assert.EndsWith(Inactividad, Assert.Throws<COMException>(() => fecha.BuscarFechaServidor()).Message);
            Assert.Equal("Usuario requerido", Assert.Throws<COMException>(() => sinUsuario.EjecutarSQL(new object[] { "SELECT 1" }, out data, out error)).Message);
        }

        #endregion

        #region MIDAS

        [Fact]
        public void AS_ApplyUpdates_y_AS_GetRecords_guardan_y_leen_las_filas()
        {
            var dpcon = Conectar(Puerto, "admin");
            object ownerData = null, parametros = DBNull.Value;
            int errores, recsOut;

            // The server returns null, and the client is expected to turn that into DBNull.Value.
            Assert.Equal(DBNull.Value, dpcon.AS_ApplyUpdates("CARGOS", new object[] { "Jefe", "Auxiliar" }, 0, out errores, ref ownerData));
            Assert.Equal(0, errores);
            // Count -1 takes all rows (two here), Count 1 takes only the first, and recsOut equals
            // the number of rows returned.
            Assert.Equal(new object[] { "Jefe", "Auxiliar" }, dpcon.AS_GetRecords("CARGOS", -1, out recsOut, 0, null, ref parametros, ref ownerData));
            Assert.Equal(2, recsOut);
            Assert.Equal(new object[] { "Jefe" }, dpcon.AS_GetRecords("CARGOS", 1, out recsOut, 0, null, ref parametros, ref ownerData));
            Assert.Equal(1, recsOut);
            Assert.Contains("CARGOS", ((string)dpcon.AS_GetProviderNames()).Split(','));

            var ex = Assert.Throws<COMException>(() => dpcon.AS_GetRecords("NO_EXISTE", -1, out recsOut, 0, "", ref parametros, ref ownerData));
            Assert.Equal("Proveedor desconocido: NO_EXISTE", ex.Message);

            // The third argument makes this server wait one second before each reply.
            var lento = Conectar(Puerto_de(Program.Start(0, 0, 1)), "admin");
            // Reflection reads the client's private channel and cuts its OperationTimeout to 200
            // ms, which is under the one-second delay, so the call times out.
            var canal = (IContextChannel)typeof(KnmDpcon).GetField("com", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lento);
            canal.OperationTimeout = TimeSpan.FromMilliseconds(200);
            ex = Assert.Throws<COMException>(() => lento.AS_ApplyUpdates("LENTO", new object[] { "una vez" }, 0, out errores, ref ownerData));
            Assert.EndsWith(Inactividad, ex.Message);
            // Read through the other listener, the row appears exactly once. The slow server
            // stored it before its delayed reply, and the timed-out call was not sent again.
            Assert.Equal(new object[] { "una vez" }, dpcon.AS_GetRecords("LENTO", -1, out recsOut, 0, null, ref parametros, ref ownerData));
            dpcon.Dispose();
        }

        [Fact]
        public void AS_Execute_AS_GetParams_AS_RowRequest_y_AS_DataRequest_llevan_los_datos()
        {
            var dpcon = Conectar(Puerto, "admin");
            object ownerData = null;
            object parametros = new object[] { "01", 2 };
            var anidado = new object[] { "fila", new object[] { 1, "dos" } };

            // The server stores the parameters per provider for AS_GetParams. The nested array
            // checks that an object[] inside an object[] survives both directions.
            dpcon.AS_Execute("NOMINA", "EXEC", ref parametros, ref ownerData);
            Assert.Equal(new object[] { "01", 2 }, dpcon.AS_GetParams("NOMINA", ref ownerData));
            Assert.Equal(anidado, dpcon.AS_RowRequest("NOMINA", anidado, 0, ref ownerData));
            Assert.Equal(anidado, dpcon.AS_DataRequest("NOMINA", anidado));
            // DBNull.Value is expected to come back as a one-element array holding an empty
            // string.
            Assert.Equal(new object[] { "" }, dpcon.AS_DataRequest("NOMINA", DBNull.Value));
        }

        #endregion

        #region Kactus

        [Fact]
        public void Llamadas_Kactus_devuelven_lo_que_calcula_el_servidor()
        {
            var dpcon = Conectar(Puerto, "admin");
            var entrada = new object[] { "01", "A" };
            object data;
            string error;

            Assert.Equal(0, dpcon.Generic(entrada, out data));
            Assert.Equal(entrada, data);
            // Server and test share one machine clock, so one minute either way leaves plenty of
            // room.
            Assert.InRange(dpcon.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            dpcon.BuscarPathProgramaArreglo(new object[] { "NOMINA", "CARGOS" }, "", "A", "admin", out data);
            Assert.Equal(new object[] { "NOMINA.exe", "CARGOS.exe" }, data);
            Assert.Equal(2, dpcon.GenerarRMT(entrada));
            Assert.Throws<COMException>(() => dpcon.GenerarRMT(null));
            Assert.Equal(0, dpcon.EjecutarSQL(entrada, out data, out error));
            Assert.Equal(entrada, data);
            Assert.Equal(0, dpcon.Procesar(entrada, out data, out error));
            Assert.Equal(entrada, data);
            Assert.Equal(0, dpcon.Progreso(entrada, out data, out error));
            Assert.Equal(entrada, data);

            // The server's threads run in this process, so the Console.WriteLine output of
            // AsignaEmpresa and ActualizarSalidas goes to the redirected writer. The finally
            // restores the console output for the whole process even if a call throws.
            var consola = Console.Out;
            var salida = new StringWriter();
            Console.SetOut(salida);
            try
            {
                dpcon.AsignaEmpresa(entrada);
                dpcon.ActualizarSalidas("NOMINA");
            }
            finally
            {
                Console.SetOut(consola);
            }
            Assert.Contains("AsignaEmpresa: 01, A", salida.ToString());
            Assert.Contains("ActualizarSalidas: NOMINA", salida.ToString());
        }

        #endregion
    }
}
