using System.Runtime.InteropServices;
using Xunit;

namespace KAcEspecBD.Tests
{
    /// <summary>
    /// Each case starts from its own restart: under Mono only the first call on a channel whose
    /// server went away fails as a TimeoutException, and later calls with an IOException.
    /// </summary>
    public class ReconnectTests : Servidor
    {
        public ReconnectTests() : base(18532) { }

        [Fact]
        public void EjecutarSQLReconnectsLogsInAgainAndRetries()
        {
            KAcEspec kacespec = Conectar();
            Reiniciar();
            object dataOut;
            string error;

            Assert.Equal(1, kacespec.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
            Assert.Equal(new object[] { "SELECT 1" }, (object[])dataOut);
            kacespec.Dispose();
        }

        [Fact]
        public void AS_GetRecordsReconnectsLogsInAgainAndRetries()
        {
            KAcEspec kacespec = Conectar();
            Reiniciar();
            int recsOut;
            object parametros = new object[] { "a", "b" };
            object ownerData = null;

            Assert.Equal("a,b", kacespec.AS_GetRecords("Proveedor", -1, out recsOut, 0, "SELECT 1", ref parametros, ref ownerData));
            Assert.Equal("", parametros);
            kacespec.Dispose();
        }

        [Fact]
        public void GenericAndAS_ExecuteDoNotReconnect()
        {
            KAcEspec kacespec = Conectar();
            Reiniciar();
            object dataOut;
            COMException generic = Assert.Throws<COMException>(() => kacespec.Generic(new object[] { "a" }, out dataOut));
            Assert.EndsWith("por favor ingrese nuevamente", generic.Message);
            kacespec.Dispose();

            kacespec = Conectar();
            Reiniciar();
            object parametros = null;
            object ownerData = null;
            COMException execute = Assert.Throws<COMException>(() => kacespec.AS_Execute("Proveedor", "UPDATE", ref parametros, ref ownerData));
            Assert.EndsWith("por favor ingrese nuevamente", execute.Message);
            kacespec.Dispose();
        }

        [Fact]
        public void AReplayedLoginThatReturnsOneRaisesItsText()
        {
            KAcEspec kacespec = Conectar("");
            Reiniciar();
            object dataOut;
            string error;

            COMException excepcion = Assert.Throws<COMException>(() => kacespec.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
            Assert.Equal("Usuario vacio", excepcion.Message);
            kacespec.Dispose();
        }
    }
}
