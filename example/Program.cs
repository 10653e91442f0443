// Plays the desktop application's part, which calls KAcEspec through COM elsewhere.
// Arguments: host:port, service name, user, password, SQL text.
using System;
using KAcEspecBD;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            KAcEspec servidor = new KAcEspec();
            servidor.Set_Appserver(args[0], args[1]);

            object dataOut;
            string txtError;
            // The user name and password go as one object array; the returned code and the error
            // text are printed before any other call is tried.
            int codigo = servidor.ProgramLogin(new object[] { args[2], args[3] }, out dataOut, out txtError);
            Console.WriteLine("ProgramLogin: " + codigo + " " + txtError);
            // Only a code of 1 ends the run early, disposing the connection and returning 1 as the
            // exit code; any other code goes on to the later calls.
            if (codigo == 1)
            {
                servidor.Dispose();
                return 1;
            }

            Console.WriteLine("BuscarFechaServidor: " + servidor.BuscarFechaServidor());

            object sqlOut;
            string sqlError;
            int filas = servidor.EjecutarSQL(new object[] { args[4] }, out sqlOut, out sqlError);
            Console.WriteLine("EjecutarSQL: " + filas + " " + string.Join(",", (object[])sqlOut) + " " + sqlError);

            int recsOut;
            // DBNull.Value passes no parameter array; the tests expect KAcEspec to send it to the
            // server as an array of one empty string.
            object parametros = DBNull.Value;
            object ownerData = null;
            // The same SQL text given to EjecutarSQL goes again as the command text, and ownerData
            // is printed after the call because it comes back by reference.
            object registros = servidor.AS_GetRecords("Proveedor", -1, out recsOut, 0, args[4], ref parametros, ref ownerData);
            Console.WriteLine("AS_GetRecords: " + registros + " (" + recsOut + " registros, " + ownerData + ")");

            servidor.Dispose();
            return 0;
        }
    }
}
