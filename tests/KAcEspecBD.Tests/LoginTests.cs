/*
 * Checks login results, disposal and how failures reach the caller. The tests expect channel and
 * server errors to come back as COMException: a server fault's text becomes the whole message, and
 * a channel exception's message starts with its type name.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace KAcEspecBD.Tests
{
    public class LoginTests : Servidor
    {
        public LoginTests() : base(18531) { }

        [Fact]
        public void ProgramLoginPassesTheServerCodeThrough()
        {
            // Built by hand instead of with Conectar, which logs in and discards the result, so
            // that the codes of both logins can be checked.
            KAcEspec kacespec = new KAcEspec();
            kacespec.Set_Appserver("localhost:18531", "KAcEspecWCF");
            object dataOut;
            string txtError;

            Assert.Equal(0, kacespec.ProgramLogin(new object[] { "usuario", "clave" }, out dataOut, out txtError));
            Assert.Equal(new object[] { "usuario", "clave" }, (object[])dataOut);

            Assert.Equal(1, kacespec.ProgramLogin(new object[] { "", "clave" }, out dataOut, out txtError));
            Assert.Equal("Usuario vacio", txtError);
            kacespec.Dispose();
        }

        [Fact]
        public void DisposeClosesTheChannel()
        {
            KAcEspec kacespec = Conectar();
            kacespec.Dispose();

            // After Dispose, a call is expected to fail with a COMException whose message starts
            // with the ObjectDisposedException type name.
            COMException error = Assert.Throws<COMException>(() => kacespec.BuscarFechaServidor());
            Assert.StartsWith(typeof(ObjectDisposedException).FullName, error.Message);
        }

        [Fact]
        public void AServerFaultComesBackAsCOMExceptionWithTheServerText()
        {
            KAcEspec kacespec = Conectar("");
            object dataOut;

            COMException error = Assert.Throws<COMException>(() => kacespec.Generic(new object[] { "a" }, out dataOut));
            Assert.Equal("Sesion sin login", error.Message);
            kacespec.Dispose();
        }

        [Fact]
        public void CastErrorsAreReportedAsEachCallSays()
        {
            KAcEspec kacespec = Conectar();
            object dataOut;
            string txtError;

            // 5 is passed where an array is expected. AS_DataRequest lets the InvalidCastException
            // through unchanged. ProgramLogin wraps it in a COMException without the cast's type
            // name. BuscarPathProgramaArreglo wraps it with the type name at the start of the
            // message.
            Assert.Throws<InvalidCastException>(() => kacespec.AS_DataRequest("Proveedor", 5));

            COMException login = Assert.Throws<COMException>(() => kacespec.ProgramLogin(5, out dataOut, out txtError));
            Assert.DoesNotContain(typeof(InvalidCastException).FullName, login.Message);

            COMException path = Assert.Throws<COMException>(() => kacespec.BuscarPathProgramaArreglo(5, "", "", "", out dataOut));
            Assert.StartsWith(typeof(InvalidCastException).FullName, path.Message);
            kacespec.Dispose();
        }
    }
}
