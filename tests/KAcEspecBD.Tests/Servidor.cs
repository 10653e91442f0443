using System;
using System.ServiceModel;
using KAcEspecBD;
using KAcEspecWCF;

namespace KAcEspecBD.Tests
{
    /// <summary>
    /// Hosts the stand-in application server in-process on its own loopback port (one port to a
    /// test class, since xunit runs classes side by side) and connects a KAcEspec to it.
    /// </summary>
    public abstract class Servidor : IDisposable
    {
        private readonly string direccion;
        private ServiceHost host;

        protected Servidor(int puerto)
        {
            direccion = "localhost:" + puerto;
            host = KAcEspecWCFService.Abrir(direccion);
        }

        protected KAcEspec Conectar(string usuario = "usuario")
        {
            KAcEspec kacespec = new KAcEspec();
            kacespec.Set_Appserver(direccion, "KAcEspecWCF");
            object dataOut;
            string txtError;
            kacespec.ProgramLogin(new object[] { usuario, "clave" }, out dataOut, out txtError);
            return kacespec;
        }

        /// <summary>The server goes away and comes back: every session on it is lost.</summary>
        protected void Reiniciar()
        {
            host.Close();
            host = KAcEspecWCFService.Abrir(direccion);
        }

        public void Dispose()
        {
            host.Close();
        }
    }
}
