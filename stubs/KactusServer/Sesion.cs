// Part of the stand-in for the Kactus application server: what one session answers, each from the
// call's input. Provider rows and parameters are kept in memory, shared by the sessions of the process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using KnmDpconBD.ServiceReference;

namespace KactusServer
{
    public class Sesion : IKnmDpconWCF
    {
        #region Definiciones

        private static readonly Dictionary<string, List<object>> Filas = new Dictionary<string, List<object>>();

        private static readonly Dictionary<string, object> Parametros = new Dictionary<string, object>();

        public bool Iniciada { get; private set; }

        #endregion

        #region MIDAS

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            lock (Filas)
            {
                if (!Filas.ContainsKey(ProviderName)) Filas[ProviderName] = new List<object>();
                Filas[ProviderName].AddRange(Delta as object[] ?? new[] { Delta });
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            lock (Filas)
            {
                if (!Filas.ContainsKey(ProviderName)) throw new FaultException("Proveedor desconocido: " + ProviderName);
                var filas = Filas[ProviderName].Take(Count < 0 ? int.MaxValue : Count).ToArray();
                RecsOut = filas.Length;
                return filas;
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            return Data;
        }

        public object AS_GetProviderNames()
        {
            lock (Filas)
            {
                return string.Join(",", Filas.Keys);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            lock (Filas)
            {
                return Parametros.GetValueOrDefault(ProviderName);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            lock (Filas)
            {
                Parametros[ProviderName] = Params;
            }
        }

        #endregion

        #region Kactus

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            if (string.IsNullOrEmpty(pDataIN?.FirstOrDefault() as string))
            {
                pDataOUT = new object[0];
                pStError = "Usuario requerido";
                return 1;
            }
            Iniciada = true;
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            pDataOUT = pDataIN;
            return 0;
        }

        public DateTime BuscarFechaServidor()
        {
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Console.WriteLine("ActualizarSalidas: " + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = pArrPrograma.Select(programa => (object)(programa + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Console.WriteLine("AsignaEmpresa: " + string.Join(", ", pDataIN));
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            return Procesar(pDataIN, out pDataOUT, out pStError);
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            pDataOut = pDataIn;
            pStError = "";
            return 0;
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Procesar(pDataIn, out pDataOut, out pStError);
        }

        #endregion
    }
}
