using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KactusDiscovery;
using KnmDpconBD.ServiceReference;
using Midas;

namespace KnmDpconBD
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("112D5E25-F9BB-45E3-9F07-C98C16524B27")]
    [ProgId("KnmDpconBD.KnmDpcon")]
    public class KnmDpcon : IKnmDpcon, IAppServer, IDisposable
    {
        #region Definiciones

        private IKnmDpconWCF com;

        private object g_data_in;

        private object g_data_out;

        private string g_Txterror;

        private string g_servidor;

        private string g_puerto;


        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object resTemp = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (resTemp == null) return DBNull.Value;
                else return resTemp;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                object resTemp = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (resTemp == null) return DBNull.Value;
                else return resTemp;
            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
                throw e;
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null) CommandText = "";

            if (Params is DBNull) Params = "";

            var arr = Params as object[] ?? new[] { Params };

            try
            {
                object ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arr, ref OwnerData);
                Params = "";
                return ret;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                object ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arr, ref OwnerData);
                Params = "";
                return ret;

            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                object ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arr, ref OwnerData);
                Params = "";
                return ret;
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
                throw e;
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] arr;
            if (!(Data is DBNull)) arr = (object[])Data;
            else
            {
                arr = new object[1];
                arr[0] = "";
            }


            try
            {
                return com.AS_DataRequest(ProviderName, arr);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, arr);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
                throw e;
            }
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
                throw e;
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
                throw e;
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
                throw e;
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {

                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {

                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
                throw e;
            }
        }

        const string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";


        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                var temp = (object[])p_data_in;
                object[] data;
                var result = com.ProgramLogin(temp, out data, out p_txtError);
                p_data_out = data;
                return result;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] temp;
            if (pDataIN is System.DBNull) { temp = new object[1]; temp[0] = ""; }
            else temp = (object[])pDataIN;
            try
            {
                object[] pDataO;
                var result = com.Generic(temp, out pDataO);
                pDataOUT = pDataO;
                return result;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
                throw e;
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
                throw e;
            }
        }

        public System.DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
                throw e;
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
                throw e;
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
                throw e;
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
                throw e;
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua,
                                              string pStCodUsua, out object pDataOUT)
        {
            try
            {
                var temp = (object[])pArrPrograma;
                object[] data;
                com.BuscarPathProgramaArreglo(temp, pStParams, pStTipUsua, pStCodUsua, out data);
                pDataOUT = data;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
                throw e;
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
                throw e;
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                var temp = (object[])pDataIN;
                return com.GenerarRMT(temp);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
                throw e;
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
                throw e;
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                var temp = (object[])pDataIN;
                com.AsignaEmpresa(temp);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
                throw e;
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
                throw e;
            }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                var temp = (object[])pDataIN;
                object[] data;
                var result = com.EjecutarSQL(temp, out data, out pStError);
                pDataOUT = data;
                return result;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            //+++++ llamada servicio ++++++
            catch (CommunicationException ex)
            {
                InicializaServer();
                object[] data;
                var temp = (object[])pDataIN;
                var result = com.EjecutarSQL(temp, out data, out pStError);
                pDataOUT = data;
                return result;

            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            //+++++ llamada servicio ++++++
            catch (Exception ex)
            {
                var e = new COMException(ex.GetType().FullName + "  " + ex.Message);
                throw e;
            }
        }

        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                var temp = (object[])pDataIn;
                object[] data;
                var result = com.Procesar(temp, out data, out pStError);
                pDataOut = data;
                return result;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ex)
            {
                pDataOut = 0;
                pStError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                pDataOut = 0;
                pStError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
                throw e;
            }
        }

        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] arrTemp;
                arrTemp = (object[])pDataIn;
                object[] data;
                int result = com.Progreso(arrTemp, out data, out pStError);

                pDataOut = data;
                return result;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.Message);
                throw e;
            }
            catch (CommunicationException ce)
            {
                InicializaServer();
                var temp = (object[])pDataIn;
                object[] data;
                int result = com.Progreso(temp, out data, out pStError);

                pDataOut = data;
                return result;
            }
            catch (TimeoutException te)
            {
                InicializaServer();
                var temp = (object[])pDataIn;
                object[] data;
                int result = com.Progreso(temp, out data, out pStError);

                pDataOut = data;
                return result;
            }

            catch (Exception ex)
            {
                System.Runtime.InteropServices.COMException e = new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
                throw e;
            }
        }

        #endregion

        #region manejo de sesion
        private void InicializaServer()
        {
            Set_Appserver(g_servidor, g_puerto);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }
        }
        #endregion

        #region Construction

        public KnmDpcon()
        {
        }

        #endregion

        #region IKnmDpcon Members

        public void Set_Appserver(string pStServidor, string pStPuerto)
        {
            g_servidor = pStServidor;
            g_puerto = pStPuerto;

            com = new ServiceWrapper<IKnmDpconWCF>(pStServidor, pStPuerto).Channel;
        }

        #endregion

        void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        public void Dispose()
        {
            if (com != null)
            {
                var channel = (IClientChannel)com;
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    channel.Close();
                }
            }
        }
    }



    [ComVisible(true)]
    [Guid("CD0E3A42-BF8E-45B2-8401-BA23C29300F6")]
    public interface IKnmDpcon
    {
        void Set_Appserver(string pStServidor, string pStPuerto);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);
    }
}
namespace KnmDpconBD.ServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://kactus", ConfigurationName = "ServiceReference.IKnmDpconWCF", SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IKnmDpconWCF
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/AS_ApplyUpdates", ReplyAction = "http://kactus/IKnmDpconWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/AS_GetRecords", ReplyAction = "http://kactus/IKnmDpconWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/AS_DataRequest", ReplyAction = "http://kactus/IKnmDpconWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/AS_GetProviderNames", ReplyAction = "http://kactus/IKnmDpconWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/AS_GetParams", ReplyAction = "http://kactus/IKnmDpconWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/AS_RowRequest", ReplyAction = "http://kactus/IKnmDpconWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/AS_Execute", ReplyAction = "http://kactus/IKnmDpconWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/ProgramLogin", ReplyAction = "http://kactus/IKnmDpconWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/Generic", ReplyAction = "http://kactus/IKnmDpconWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/BuscarFechaServidor", ReplyAction = "http://kactus/IKnmDpconWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/ActualizarSalidas", ReplyAction = "http://kactus/IKnmDpconWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/BuscarPathProgramaArreglo", ReplyAction = "http://kactus/IKnmDpconWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/GenerarRMT", ReplyAction = "http://kactus/IKnmDpconWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/AsignaEmpresa", ReplyAction = "http://kactus/IKnmDpconWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/EjecutarSQL", ReplyAction = "http://kactus/IKnmDpconWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/Procesar", ReplyAction = "http://kactus/IKnmDpconWCF/ProcesarResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError);

        [System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKnmDpconWCF/Progreso", ReplyAction = "http://kactus/IKnmDpconWCF/ProgresoResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError);
    }
}
