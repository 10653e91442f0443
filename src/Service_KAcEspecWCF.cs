/*
 * Exposes a COM-visible object that forwards calls from COM clients to a session-based WCF service
 * described by IKAcEspecWCF. A client calls Set_Appserver to build the shared channel and then
 * ProgramLogin, whose input is kept so the login can be replayed later. Members cast their
 * variant-style object arguments to object[] where the contract expects arrays, then call the
 * matching operation on the shared channel. Most failures reach the caller as COMException. Server
 * faults carry the fault message. Depending on the member, transport errors and timeouts either
 * trigger one reconnect-and-retry through InicializaServer or are reported with a fixed inactivity
 * text. Dispose closes or aborts the channel.
 */
using System;
using Midas;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KAcEspecBD.ServiceReference;

namespace KAcEspecBD
{
    /// <summary>
    /// COM-facing contract of the class. Parameters that the service contract types as object[] are
    /// declared as plain object here, so COM clients can pass a variant holding an array. KAcEspec
    /// casts them to object[] before forwarding.
    /// </summary>
    [ComVisible(true)]
    [Guid("7A5CC45A-EF93-4551-A551-5C878B0CC0A9")]
    public interface IKAcEspec
    {
        /// <summary>
        /// Must be called first: it records the endpoint used by later reconnects and creates the
        /// channel that every other member calls through.
        /// </summary>
        void Set_Appserver(string direccion, string servicio);
        /// <summary>
        /// Returns the server's login code. On a transport error or timeout it returns 0 and puts
        /// the exception text in p_txtError instead of throwing.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        /// <summary>
        /// pDataOUT receives the array the service returns for the given program array and user
        /// data.
        /// </summary>
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        /// <summary>
        /// Passes the server's return code and error text through unchanged, and p_data_out
        /// receives the server's output array.
        /// </summary>
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }

    [Guid("7BF8C773-E8AF-4F2A-B1A4-A7D7507F20BB")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("KAcEspecBD.KAcEspec")]
    public partial class KAcEspec : IKAcEspec, IAppServer, IDisposable
    {
        /// <summary>
        /// Service channel shared by all members. It is null until Set_Appserver runs and is
        /// replaced on each reconnect.
        /// </summary>
        private ServiceReference.IKAcEspecWCF com = null;
        /// <summary>
        /// Fixed text appended to the exception type name when a timeout, or in several members a
        /// communication error, is reported to the COM caller.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Login input from the most recent ProgramLogin call, kept so InicializaServer can log in
        /// again on a new channel.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// Receives the output array of a login replayed by InicializaServer.
        /// </summary>
        private object g_data_out;
        /// <summary>
        /// Error text of a replayed login. It becomes the COMException message when that login
        /// returns 1.
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// Endpoint arguments from the last Set_Appserver call, reused by InicializaServer to
        /// rebuild the channel.
        /// </summary>
        private string g_direccion;
        private string g_servicio;
    
        
        /// <summary>
        /// Leaves com null, so Set_Appserver must run before any service member. A call on the null
        /// channel ends in the member's general Exception handler and reaches the caller as a
        /// COMException.
        /// </summary>
        public KAcEspec()
        {
        }

        /// <summary>
        /// Reconnects after a transport failure by rebuilding the channel from the stored endpoint
        /// and then replaying the stored login on it. It runs inside catch blocks, so anything it
        /// throws skips the calling member's other handlers and leaves that member as thrown.
        /// </summary>
        private void InicializaServer()
        {
            // Set_Appserver aborts the old channel before creating the new one, so a retry never
            // goes through the channel that just failed.
            Set_Appserver(this.g_direccion, this.g_servicio);
            // Only a return of 1 counts as a failed login, and the server's error text then
            // becomes the COMException message.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }
        }
        public void Set_Appserver(string direccion, string servicio)
        {
            // Stored before the channel is built, so a later reconnect targets the same endpoint.
            g_direccion = direccion;
            g_servicio = servicio;
            // The endpoint arguments are passed through to the wrapper as they are. Any earlier
            // channel is aborted and replaced here.
            if (this.com != null)
            {
                ((ICommunicationObject)this.com).Abort();
            }
            // Under the contract's required session mode, each new channel carries a new session.
            this.com = new KactusDiscovery.ServiceWrapper<IKAcEspecWCF>(direccion, servicio).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closes the channel if one exists, and does nothing if Set_Appserver was never called.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                ICommunicationObject channel = (ICommunicationObject)com;
                // Close on a faulted WCF channel throws, so a faulted channel is aborted instead,
                // and any other state gets a graceful close.
                if (channel.State == CommunicationState.Faulted) { channel.Abort(); } else { channel.Close(); }
            }
        }
    }
}

namespace KAcEspecBD
{
    public partial class KAcEspec : IKAcEspec, IAppServer, IDisposable
    {
        #region IAppServer Members

        /// <summary>
        /// Failover pattern used by several members. FaultException is caught before
        /// CommunicationException because it derives from it. A server-side fault is passed back as
        /// a COM error and is not retried. A transport error reconnects, logs in again, and retries
        /// exactly once. An exception from the retry goes out unwrapped. AS_GetRecords retries a
        /// timeout the same way; here the delta may already have been applied, so a timeout is
        /// reported with the inactivity message.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            #region failover
            object rt;
            try
            {
                rt = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result is returned as DBNull.Value, which COM interop hands to the caller
                // as a null variant. The retry below applies the same mapping.
                if (rt == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return rt;
                }
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Reconnects and logs in again before the single retry. ErrorCount and OwnerData
                // are then filled by the retried call.
                InicializaServer();
                object rt2 = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (rt2 == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return rt2;
                }
            }
            catch (System.TimeoutException TimeoutException)
            {
                // A timeout is not retried. The message is the exception's full type name followed
                // directly by the inactivity text.
                throw new COMException(TimeoutException.GetType().FullName + this.Message);
            }
            catch (Exception exception)
            {
                // Any other exception is reported as its full type name followed directly by its
                // message, with no separator.
                throw new COMException(exception.GetType().FullName + exception.Message);
            }
            #endregion
        }

        /// <summary>
        /// Normalizes the COM arguments, forwards the request and clears Params after a successful
        /// call.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            #region declaracion y validacion de variables 
            // A null command text is sent as an empty string.
            if (CommandText == null)
            {
                CommandText = "";
            }
            // Params by example: DBNull becomes {""}, a scalar 5 becomes {5}, and an object[] such
            // as {1, 2} is sent as it is.
            if (Params is System.DBNull)
            {
                Params = "";
            }
            object[] mParams;
            if (Params is object[] && !(Params is System.DBNull))
            {
                mParams = ((object[])Params);
            }
            else
            {
                mParams = new object[1];
                mParams[0] = Params;
            }
            #endregion

            #region failover
            object rt;
            try
            {

                rt = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref mParams, ref OwnerData);
                // The caller's Params is reset to an empty string, so any values the server writes
                // back into mParams are not returned to the COM caller.
                Params = "";
                return rt;
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // RecsOut and OwnerData come from the retried call, and the same mParams array is
                // resent.
                InicializaServer();
                object rt2 = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref mParams, ref OwnerData);
                Params = "";
                return rt2;
            }
            catch (System.TimeoutException)
            {
                // Timeouts take the same reconnect and single retry as transport errors.
                InicializaServer();
                object rt2 = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref mParams, ref OwnerData);
                Params = "";
                return rt2;
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }
            #endregion
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] mData;
            // DBNull data is sent as {""}, and any other value must be an object[]. The cast runs
            // before the try, so a non-array value raises InvalidCastException directly rather
            // than as a COMException.
            if (!(Data is System.DBNull))
            {
                mData = (object[])Data;
            }
            else
            {
                mData = new object[1];
                mData[0] = "";
            }

            #region failover
            try
            {
                return com.AS_DataRequest(ProviderName, mData);
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Reconnects once and resends the same mData array.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, mData);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }
            #endregion
        }

        /// <summary>
        /// No arguments to prepare. Faults are reported, transport errors are retried once after a
        /// reconnect, and timeouts are reported with the inactivity text.
        /// </summary>
        public object AS_GetProviderNames()
        {
            #region failover
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }
            #endregion
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            #region failover
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Reconnects, then makes one retry with the same ProviderName and OwnerData.
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }
            #endregion
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            #region failover
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                // Row and RequestType are resent unchanged on the retry.
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }
            #endregion
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            #region failover
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException CommunicationException)
            {
                // Unlike the other IAppServer members, a transport error here is not retried. It
                // is reported with the exception's own message.
                throw new COMException(CommunicationException.Message);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }
            #endregion
        }

        #endregion
    }
}

namespace KAcEspecBD
{
    public partial class KAcEspec : IKAcEspec, IAppServer, IDisposable
    {
        /// <summary>
        /// Sends the login input and returns the server's code. Transport errors and timeouts do
        /// not throw: they return 0, set p_data_out to the boxed integer 0 and pass the exception
        /// message in p_txtError.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            #region failover
            try
            {
                // Stored before the cast and the call, so even a failed attempt leaves this input
                // for InicializaServer to replay.
                this.g_data_in = p_data_in;
                object[] mData = (object[])p_data_in;
                object[] mDataOut;
                int retorno = com.ProgramLogin(mData, out mDataOut, out p_txtError);
                p_data_out = mDataOut;
                return retorno;
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException CommunicationException)
            {
                p_data_out = 0;
                p_txtError = CommunicationException.Message;
                return 0;
            }
            catch (System.TimeoutException TimeoutException)
            {
                p_data_out = 0;
                p_txtError = TimeoutException.Message;
                return 0;
            }
            catch (Exception exception)
            {
                // A non-array input ends here as InvalidCastException. Unlike most members, only
                // the message is used, without the type name.
                throw new COMException(exception.Message);
            }
            #endregion 
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            #region validacion
            object[] mData;
            // DBNull input becomes {""}. Other input is cast outside the try, so a non-array value
            // throws InvalidCastException without being wrapped.
            if (pDataIN is System.DBNull)
            {
                mData = new object[1];
                mData[0] = "";
            }
            else
            {
                mData = (object[])pDataIN;
            }
            #endregion

            #region failover
            try
            {
                object[] mDataOut;
                int retorno = com.Generic( mData, out mDataOut);
                pDataOUT = mDataOut;
                return retorno;
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException CommunicationException)
            {
                // No retry here: a transport error is reported with its type name and the
                // inactivity text.
                throw new COMException(CommunicationException.GetType().FullName + this.Message);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + exception.Message);
            }
            #endregion
        }

        /// <summary>
        /// Returns the server's DateTime as is, with no retry on any error. Messages from this
        /// member onward put two spaces between the type name and the text.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            #region failover
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException CommunicationException)
            {
                throw new COMException(CommunicationException.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }
            #endregion
        }

        /// <summary>
        /// Passes the program code through. Nothing is retried, and all failures surface as
        /// COMException.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            #region failover 
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException CommunicationException)
            {
                throw new COMException(CommunicationException.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }
            #endregion 
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            #region failover
            try
            {
                // The cast sits inside the try, so a non-array pArrPrograma reaches the caller as
                // a COMException naming InvalidCastException.
                object[] ArrPrograma = (object[])pArrPrograma;
                object[] mDataOut;
                com.BuscarPathProgramaArreglo(ArrPrograma, pStParams, pStTipUsua, pStCodUsua, out mDataOut);
                pDataOUT = mDataOut;
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException CommunicationException)
            {
                throw new COMException(CommunicationException.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }
            #endregion
        }
        
        /// <summary>
        /// Returns the server's integer result unchanged. Errors are reported and never retried.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            #region failover
            try
            {
                object[] mData = (object[])pDataIN;
                return com.GenerarRMT(mData);
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException CommunicationException)
            {
                throw new COMException(CommunicationException.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }
            #endregion
        }

        /// <summary>
        /// Follows the same pattern without a result: the input is cast to object[] inside the try,
        /// and each failure is reported as a COMException.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            #region failover
            try
            {
                object[] mData = (object[])pDataIN;
                com.AsignaEmpresa(mData);
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }
            catch (System.ServiceModel.CommunicationException CommunicationException)
            {
                throw new COMException(CommunicationException.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }
            #endregion
        }

        /// <summary>
        /// EjecutarSQL retries once after a reconnect for communication errors. A timeout is not
        /// retried, since the statement may already have run on the server. The input is cast again
        /// in the handler because the try-block variables are out of scope there.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            #region failover
            try
            {
                object[] mData = (object[])pDataIN;
                object[] mDataOut;
                int rt = com.EjecutarSQL(mData, out mDataOut, out pStError);
                pDataOUT = mDataOut;
                return rt; /* codigo de servidor */
            }
            catch (System.ServiceModel.FaultException FaultException)
            {
                throw new COMException(FaultException.Message);
            }

            catch (System.ServiceModel.CommunicationException)
            {
                // If the replayed login throws, that exception leaves EjecutarSQL before the
                // statement is sent again.
                InicializaServer();
                object[] mData = (object[])pDataIN;
                object[] mDataOut;
                // The server code and output come from this second attempt, and pStError is
                // overwritten by it.
                int rt = com.EjecutarSQL(mData, out mDataOut, out pStError);
                pDataOUT = mDataOut;
                return rt; /* codigo de servidor */
            }
            catch (System.TimeoutException TimeoutException)
            {
                throw new COMException(TimeoutException.GetType().FullName + "  " + this.Message);
            }
            catch (Exception exception)
            {
                // Covers failures such as a non-array pDataIN or a null channel on the first
                // attempt.
                throw new COMException(exception.GetType().FullName + "  " + exception.Message);
            }
            #endregion
        }
    }
}
