/*
 * Logs in to the application server named by the first three arguments and prints the error and
 * exits with 1 if that fails. Otherwise it adds any remaining arguments as rows of EMPLEADOS,
 * reads every row back (count -1), prints them with the server date and disposes the client.
 */
using System;
using System.Linq;
using KnmDpconBD;

namespace Example
{
    public class Program
    {
        // dotnet run --project example -- <host> <puerto> <usuario> [fila ...]
        public static int Main(string[] args)
        {
            var dpcon = new KnmDpcon();
            dpcon.Set_Appserver(args[0], args[1]);

            object data;
            string error;
            if (dpcon.ProgramLogin(new object[] { args[2] }, out data, out error) != 0)
            {
                Console.WriteLine(error);
                return 1;
            }

            int errores, recsOut;
            object ownerData = null;
            object parametros = DBNull.Value;
            // Each argument after the third becomes one row; with only three arguments an empty
            // array is sent.
            dpcon.AS_ApplyUpdates("EMPLEADOS", args.Skip(3).ToArray<object>(), 0, out errores, ref ownerData);
            var filas = (object[])dpcon.AS_GetRecords("EMPLEADOS", -1, out recsOut, 0, null, ref parametros, ref ownerData);
            Console.WriteLine("EMPLEADOS (" + recsOut + "): " + string.Join(", ", filas));
            Console.WriteLine("Fecha del servidor: " + dpcon.BuscarFechaServidor());

            dpcon.Dispose();
            return 0;
        }
    }
}
