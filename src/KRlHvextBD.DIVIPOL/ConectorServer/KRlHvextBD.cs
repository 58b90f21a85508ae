/*
 * Exposes a WCF service client to COM callers. Public methods convert COM variants into the object
 * arrays the service contract expects, forward the call over the channel held in com, and turn
 * most failures into a COMException. Set_Appserver must run first to build that channel.
 * ProgramLogin should run before the data calls, because its input is kept and replayed when a
 * lost connection is re-established. On a CommunicationException, and in some methods also on a
 * TimeoutException, several methods call InicializaServer to rebuild the channel, log in again and
 * repeat the call once; the others report the failure with a fixed inactivity message.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Runtime.InteropServices;
using KactusDiscovery;

namespace KRlHvextBD
{
    /// <summary>
    /// The ProgId lets late-bound clients create the object by name. AutoDual generates a class
    /// interface that works both through IDispatch and through early binding.
    /// </summary>
    [ComVisible(true)]
    [Guid("C8A2F9CF-537C-4FCA-87F2-372D11483391")]
    [ProgId("KRlHvextBD.KRlHvext")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class KRlHvext : IAppServerGateway, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Channel created by Set_Appserver and replaced on every reconnect. It is null until
        /// Set_Appserver runs, so a call made earlier raises a NullReferenceException, which most
        /// methods report as a COMException.
        /// </summary>
        private KRlHvextBD.ServiceReference.IKRlHvextWCF com;

        /// <summary>
        /// Last input passed to ProgramLogin, replayed by InicializaServer to open a new session
        /// after a reconnect.
        /// </summary>
        private object g_data_in;

        /// <summary>
        /// Receives the output of the replayed login; nothing else in the class reads it.
        /// </summary>
        private object g_data_out;

        /// <summary>
        /// Error text of the replayed login, used as the COMException message when that login
        /// returns 1.
        /// </summary>
        private string g_Txterror;

        /// <summary>
        /// Server and port from the last Set_Appserver call, reused by InicializaServer to recreate
        /// the channel.
        /// </summary>
        private string g_Servidor;

        private string g_Puerto;

        /// <summary>
        /// Text appended to the exception type name for communication and timeout failures that are
        /// not retried; it tells the user the inactivity time was exceeded and asks them to log in
        /// again.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        #region Midas.IAppServer Members

        /// <summary>
        /// Sends the update delta to the service. A null reply is mapped to DBNull.Value so the COM
        /// caller receives a null variant rather than a null reference.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object lObjDataOut;
            try
            {
                lObjDataOut = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (lObjDataOut == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return lObjDataOut;
                }
            }
            catch (FaultException ex)
            {
                // FaultException derives from CommunicationException, so it has to be caught
                // first; a server-side fault is never retried and keeps its own message.
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Reconnects and repeats the call once; if the repeated call fails, the exception
                // leaves this method unwrapped.
                InicializaServer();
                lObjDataOut = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (lObjDataOut == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return lObjDataOut;
                }
            }
            catch (TimeoutException)
            {
                InicializaServer();
                lObjDataOut = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (lObjDataOut == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return lObjDataOut;
                }
            }
            catch (Exception ex)
            {
                // Any other error becomes a COMException whose text is the full type name directly
                // followed by the message, e.g. "System.InvalidCastException" plus the message
                // with no separator.
                throw ((new COMException(ex.GetType().FullName + ex.Message)));
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut,
            int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // A null command text becomes empty, and a DBNull parameter becomes an empty string so
            // it can be wrapped below.
            if (CommandText == null) CommandText = "";
            if (Params is System.DBNull) Params = "";
            object[] lary_Params = null;

            // The service needs an object[]: an array passes through unchanged and any other value
            // is wrapped in a one-element array, e.g. Params = 5 gives [5] and DBNull gives [""].
            if (Params is object[] && !(Params is System.DBNull))
            {
                lary_Params = (object[])Params;
            }
            else
            {
                lary_Params = new object[1];
                lary_Params[0] = Params;
            }

            object lObjDataOut;
            try
            {
                lObjDataOut = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref lary_Params, ref OwnerData);
                // Afterwards the caller's Params is set to an empty string; the array the service
                // hands back through ref is not copied into it.
                Params = "";
                return lObjDataOut;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                lObjDataOut = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref lary_Params, ref OwnerData);
                Params = "";
                return lObjDataOut;
            }
            catch (TimeoutException)
            {
                // Timeouts here are retried the same way as communication errors, with the same
                // wrapped parameters.
                InicializaServer();
                lObjDataOut = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref lary_Params, ref OwnerData);
                Params = "";
                return lObjDataOut;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] lary_Data = null;
            // The cast runs before the try, so a Data value that is neither DBNull nor object[]
            // raises an unwrapped InvalidCastException. DBNull is sent as [""].
            if (!(Data is System.DBNull))
            {
                lary_Data = (object[])Data;
            }
            else
            {
                lary_Data = new object[1];
                lary_Data[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, lary_Data);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Only communication errors trigger a reconnect here; a timeout is reported with
                // the inactivity text.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, lary_Data);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Same error handling as AS_DataRequest: one reconnect and retry after a communication
        /// error, and the inactivity text for timeouts.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// OwnerData goes through by ref, so any value the service sets reaches the COM caller;
        /// reconnect rules are the same as in AS_GetProviderNames.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Row is passed as received without conversion; reconnect rules are the same as in
        /// AS_GetParams.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other Midas members, a communication error here is never retried and is
        /// reported with the exception's own message.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }

        }
        #endregion

        #region Métodos Conectores

        /// <summary>
        /// Opens the service session. The input is stored before anything else so that
        /// InicializaServer can replay it after a reconnect.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                // A non-array input raises InvalidCastException, which the last catch reports as a
                // COMException with the bare message.
                object[] lary_Data = (object[])p_data_in;

                object[] temp;
                // The service fills an object[], and temp is needed because an out object[]
                // argument cannot bind directly to the out object parameter.
                int resultado = com.ProgramLogin(lary_Data, out temp, out p_txtError);
                p_data_out = temp;
                return resultado;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Communication and timeout failures do not throw. The caller gets 0, a boxed 0 as
                // output and the exception text as the error. InicializaServer treats only 1 as a
                // failed login, so this result does not raise an exception there.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] lary_Data;

            // DBNull is sent as [""]. Any other value must be an object[]; that cast is outside
            // the try, so a failed cast is not wrapped.
            if (pDataIN is DBNull)
            {
                lary_Data = new object[1];
                lary_Data[0] = "";
            }
            else
            {
                lary_Data = (object[])pDataIN;
            }

            try
            {
                object[] temp;
                var lObjResult = com.Generic(lary_Data, out temp);
                pDataOUT = temp;
                return lObjResult;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // No reconnect: both communication and timeout errors become the type name
                // followed by the inactivity text.
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw (new COMException(ex.Message));
            }
            catch (CommunicationException ex)
            {
                // In this method and those below, the type name and text are separated by two
                // spaces.
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (Exception ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + ex.Message));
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
                throw (new COMException(ex.Message));
            }
            catch (CommunicationException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (Exception ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua,
            string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The program list must be an object[]; a failed cast is reported by the last
                // catch with the type name.
                object[] lary_Programa = (object[])pArrPrograma;
                object[] lary_DataOut;

                com.BuscarPathProgramaArreglo(lary_Programa, pStParams, pStTipUsua, pStCodUsua, out lary_DataOut);
                pDataOUT = lary_DataOut;
            }
            catch (FaultException ex)
            {
                throw (new COMException(ex.Message));
            }
            catch (CommunicationException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (Exception ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                
                object[] lary_Data = (object[])pDataIN;
               
                // The service's integer result is returned unchanged.
                return com.GenerarRMT(lary_Data);
            }
            catch (FaultException ex)
            {
                throw (new COMException(ex.Message));
            }
            catch (CommunicationException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (Exception ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] lary_Data = (object[])pDataIN;
                
                // Nothing comes back from the service, so success is silent and every failure is a
                // COMException.
                com.AsignaEmpresa(lary_Data);                
            }
            catch (FaultException ex)
            {
                throw (new COMException(ex.Message));
            }
            catch (CommunicationException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (Exception ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }

        /// <summary>
        /// Retries once after a communication or timeout failure. The input is cast again inside
        /// each catch because the try block's locals are not in scope there.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] lary_Data = (object[])pDataIN;
                object[] temp;
                int lnIResult = com.EjecutarSQL(lary_Data, out temp, out pStError);
                pDataOUT = temp;
                return lnIResult;
            }
            catch (FaultException ex)
            {
                throw (new COMException(ex.Message));
            }
            catch (CommunicationException)
            {
                InicializaServer();
                object[] lary_Data = (object[])pDataIN;
                object[] temp;
                int lnIResult = com.EjecutarSQL(lary_Data, out temp, out pStError);
                pDataOUT = temp;
                return lnIResult;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] lary_Data = (object[])pDataIN;
                object[] temp;
                int lnIResult = com.EjecutarSQL(lary_Data, out temp, out pStError);
                pDataOUT = temp;
                return lnIResult;
            }
            catch (Exception ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }

        public int DiviPol(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] lary_DataIn = (object[])pDataIn;
                object[] temp;

                // The service's error text reaches the caller through pStError, and its integer
                // result is returned as is. Failures are never retried.
                int lnIResult = com.DiviPol(lary_DataIn, out temp, out pStError);

                pDataOut = temp;

                return lnIResult;
            }
            catch (FaultException ex)
            {
                throw (new COMException(ex.Message));
            }
            catch (CommunicationException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (TimeoutException ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + Message));
            }
            catch (Exception ex)
            {
                throw (new COMException(ex.GetType().FullName + "  " + ex.Message));
            }
        }
        #endregion

        #region Métodos Avanzados

        /// <summary>
        /// Rebuilds the channel from the stored server and port, then replays the last login. If
        /// that login returns 1, it throws a COMException with the login's error text, so the
        /// calling method stops before making its repeated call.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_Servidor, g_Puerto);

            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
                throw new COMException(g_Txterror);
        }

        /// <summary>
        /// The values are stored before the channel is built so that InicializaServer can call this
        /// method again with the same endpoint.
        /// </summary>
        public void Set_Appserver(string pStServidor, string pStPuerto)
        {
            g_Servidor = pStServidor;
            g_Puerto = pStPuerto;
            // ServiceWrapper provides the channel; each call creates a new one and overwrites com.
            com = new ServiceWrapper<KRlHvextBD.ServiceReference.IKRlHvextWCF> (pStServidor, pStPuerto).Channel;
        }

        void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Aborts a faulted channel and closes any other one, because Close on a faulted WCF
        /// channel throws. Casting to IClientChannel assumes the proxy channel implements that
        /// interface. Does nothing if Set_Appserver never ran.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                    ((IClientChannel)com).Abort();
                else
                    ((IClientChannel)com).Close();
            }
        }
        #endregion
    }
}
