using System;
using Xunit;

namespace KAcEspecBD.Tests
{
    public class IAppServerTests : Servidor
    {
        /// <summary>
        /// xunit makes a new instance for each test, so each test opens its own host on port 18534
        /// and closes it in Dispose.
        /// </summary>
        public IAppServerTests() : base(18534) { }

        [Fact]
        public void AS_GetRecordsWrapsParamsIntoAnArrayAndClearsThem()
        {
            KAcEspec kacespec = Conectar();
            int recsOut;
            object ownerData = null;

            object parametros = new object[] { "a", "b" };
            // Two parameters come back joined as "a,b" with a count of 2, and the command text
            // comes back in ownerData; after the call parametros is expected to hold an empty
            // string, not the array.
            Assert.Equal("a,b", kacespec.AS_GetRecords("Proveedor", -1, out recsOut, 0, "SELECT 1", ref parametros, ref ownerData));
            Assert.Equal(2, recsOut);
            Assert.Equal("SELECT 1", ownerData);
            Assert.Equal("", parametros);

            // A single value that is not an array is expected to reach the server as a one-element
            // array, giving "5" and a count of 1.
            parametros = 5;
            Assert.Equal("5", kacespec.AS_GetRecords("Proveedor", -1, out recsOut, 0, "SELECT 1", ref parametros, ref ownerData));
            Assert.Equal(1, recsOut);

            // DBNull.Value is expected to reach the server as one empty string, giving "" and a
            // count of 1; the null command text comes back in ownerData as an empty string.
            parametros = DBNull.Value;
            Assert.Equal("", kacespec.AS_GetRecords("Proveedor", -1, out recsOut, 0, null, ref parametros, ref ownerData));
            Assert.Equal(1, recsOut);
            Assert.Equal("", ownerData);
            kacespec.Dispose();
        }

        [Fact]
        public void AS_ApplyUpdatesTurnsNullIntoDBNull()
        {
            KAcEspec kacespec = Conectar();
            int errorCount;
            object ownerData = null;

            Assert.Equal(DBNull.Value, kacespec.AS_ApplyUpdates("Proveedor", "delta", 0, out errorCount, ref ownerData));
            Assert.Equal(0, errorCount);
            kacespec.Dispose();
        }

        [Fact]
        public void AS_DataRequestSendsDBNullAsOneEmptyString()
        {
            KAcEspec kacespec = Conectar();

            // Three elements give a length of 3, and DBNull.Value gives 1 because it goes out as a
            // single empty string.
            Assert.Equal(3, kacespec.AS_DataRequest("Proveedor", new object[] { 1, 2, 3 }));
            Assert.Equal(1, kacespec.AS_DataRequest("Proveedor", DBNull.Value));
            kacespec.Dispose();
        }

        [Fact]
        public void AS_GetParamsAS_RowRequestAndAS_GetProviderNames()
        {
            KAcEspec kacespec = Conectar();
            object ownerData = null;

            Assert.Equal("Clientes", kacespec.AS_GetParams("Clientes", ref ownerData));
            Assert.Equal("fila", kacespec.AS_RowRequest("Pedidos", "fila", 0, ref ownerData));
            Assert.Equal("Clientes,Pedidos", kacespec.AS_GetProviderNames());
            kacespec.Dispose();
        }

        [Fact]
        public void AS_ExecuteHandsOwnerDataBack()
        {
            KAcEspec kacespec = Conectar();
            object parametros = null;
            object ownerData = null;

            kacespec.AS_Execute("Proveedor", "UPDATE T SET A = 1", ref parametros, ref ownerData);
            Assert.Equal("UPDATE T SET A = 1", ownerData);
            kacespec.Dispose();
        }
    }
}
