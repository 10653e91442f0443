/*
 * Checks what KAcEspec does when its server restarts and the logged-in session is lost. Some calls
 * are expected to fail with a message asking the user to log in again, while AS_GetRecords is
 * expected to reconnect, log in again and retry. Reiniciar closes the host and reopens it on the
 * same port, so the next call goes over a channel whose server is gone.
 */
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
        public void EjecutarSQLAndAS_ApplyUpdatesDoNotRunAgainAfterATimeout()
        {
            KAcEspec kacespec = Conectar();
            // The restart comes after the login, so the new host has no session for this channel.
            Reiniciar();
            object dataOut;
            string error;
            COMException sql = Assert.Throws<COMException>(() => kacespec.EjecutarSQL(new object[] { "INSERT" }, out dataOut, out error));
            // The expected text is the TimeoutException type name, two spaces and the Spanish
            // message, and the call is not expected to run again. The AS_ApplyUpdates message
            // below has no space after the type name, so each assertion fixes its own format.
            Assert.Equal(typeof(System.TimeoutException).FullName + "  El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", sql.Message);
            kacespec.Dispose();

            // A fresh connection and a second restart make AS_ApplyUpdates the first call on a
            // dead channel as well.
            kacespec = Conectar();
            Reiniciar();
            int errorCount;
            object ownerData = null;
            COMException delta = Assert.Throws<COMException>(() => kacespec.AS_ApplyUpdates("Proveedor", "delta", 0, out errorCount, ref ownerData));
            Assert.Equal(typeof(System.TimeoutException).FullName + "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", delta.Message);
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
            // Only the closing words of the message are checked, and no retry is expected.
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
            int recsOut;
            object parametros = null;
            object ownerData = null;

            COMException excepcion = Assert.Throws<COMException>(() => kacespec.AS_GetRecords("Proveedor", -1, out recsOut, 0, "SELECT 1", ref parametros, ref ownerData));
            Assert.Equal("Usuario vacio", excepcion.Message);
            kacespec.Dispose();
        }
    }
}
