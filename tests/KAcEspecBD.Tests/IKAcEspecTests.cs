using System;
using Xunit;

namespace KAcEspecBD.Tests
{
    public class IKAcEspecTests : Servidor
    {
        public IKAcEspecTests() : base(18533) { }

        [Fact]
        public void GenericSendsDBNullAsOneEmptyString()
        {
            KAcEspec kacespec = Conectar();
            object dataOut;

            Assert.Equal(2, kacespec.Generic(new object[] { "a", 7 }, out dataOut));
            Assert.Equal(new object[] { "a", 7 }, (object[])dataOut);

            // DBNull.Value is expected to go out as an array of one empty string, so the echo is
            // [""] and the length is 1.
            Assert.Equal(1, kacespec.Generic(DBNull.Value, out dataOut));
            Assert.Equal(new object[] { "" }, (object[])dataOut);
            kacespec.Dispose();
        }

        [Fact]
        public void BuscarFechaServidorReturnsTheServerDate()
        {
            KAcEspec kacespec = Conectar();

            // A minute either side allows for the two reads of the clock not happening at the same
            // moment.
            Assert.InRange(kacespec.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            kacespec.Dispose();
        }

        [Fact]
        public void ActualizarSalidasAndAsignaEmpresaReachTheLoggedInSession()
        {
            KAcEspec kacespec = Conectar();

            kacespec.ActualizarSalidas("PROG01");
            kacespec.AsignaEmpresa(new object[] { "EMP01" });
            kacespec.Dispose();
        }

        [Fact]
        public void BuscarPathProgramaArregloAndGenerarRMT()
        {
            KAcEspec kacespec = Conectar();
            object dataOut;

            kacespec.BuscarPathProgramaArreglo(new object[] { "PROG01", "PROG02" }, "", "A", "usuario", out dataOut);
            Assert.Equal(new object[] { "PROG01", "PROG02" }, (object[])dataOut);
            // GenerarRMT returns the length of what it is given, so three elements give 3.
            Assert.Equal(3, kacespec.GenerarRMT(new object[] { "a", "b", "c" }));
            kacespec.Dispose();
        }

        [Fact]
        public void EjecutarSQLPassesTheServerCodeThrough()
        {
            KAcEspec kacespec = Conectar();
            object dataOut;
            string error;

            Assert.Equal(2, kacespec.EjecutarSQL(new object[] { "SELECT 1", 5 }, out dataOut, out error));
            Assert.Equal(new object[] { "SELECT 1", 5 }, (object[])dataOut);
            Assert.Equal("", error);
            kacespec.Dispose();
        }
    }
}
