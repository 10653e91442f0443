// Stand-in for the remote application server, another program that can't be had here. It serves
// the contract ServiceReference.IKAcEspecWCF at net.tcp://localhost:PORT/KAcEspecWCF, with answers
// computed from what each call is given, so that KAcEspec's code can run.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using KAcEspecBD.ServiceReference;

namespace KAcEspecWCF
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KAcEspecWCFService : IKAcEspecWCF
    {
        private bool logueado;
        private readonly List<string> proveedores = new List<string>();

        public static void Main(string[] args)
        {
            ServiceHost host = Abrir("localhost:" + args[0]);
            Console.WriteLine("KAcEspecWCF en " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Opens a host that serves the contract at net.tcp://{direccion}/KAcEspecWCF.</summary>
        public static ServiceHost Abrir(string direccion)
        {
            ServiceHost host = new ServiceHost(typeof(KAcEspecWCFService));
            host.AddServiceEndpoint(typeof(IKAcEspecWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://" + direccion + "/KAcEspecWCF");
            host.Open();
            return host;
        }

        private void ValidarSesion()
        {
            if (!logueado)
            {
                throw new FaultException("Sesion sin login");
            }
        }

        private void ValidarSesion(string ProviderName)
        {
            ValidarSesion();
            if (!proveedores.Contains(ProviderName))
            {
                proveedores.Add(ProviderName);
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = pDataIN;
            if (pDataIN == null || pDataIN.Length == 0 || string.IsNullOrEmpty(Convert.ToString(pDataIN[0])))
            {
                pStError = "Usuario vacio";
                return 1;
            }
            pStError = "";
            logueado = true;
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            ValidarSesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            ValidarSesion();
            Console.WriteLine("ActualizarSalidas " + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pArrPrograma;
        }

        public int GenerarRMT(object[] pDataIN)
        {
            ValidarSesion();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            ValidarSesion();
            Console.WriteLine("AsignaEmpresa " + string.Join(",", pDataIN));
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            ValidarSesion();
            pDataOUT = pDataIN;
            pStError = "";
            return pDataIN.Length;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            RecsOut = Params.Length;
            OwnerData = CommandText;
            return string.Join(",", Params);
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            ValidarSesion(ProviderName);
            return Data.Length;
        }

        public object AS_GetProviderNames()
        {
            ValidarSesion();
            return string.Join(",", proveedores);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            return ProviderName;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            ValidarSesion(ProviderName);
            OwnerData = CommandText;
        }
    }
}
