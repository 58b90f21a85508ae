// Ejemplo: hace la parte del cliente Kactus. Uso: mono Example.exe HOST PUERTO USUARIO CONTRASEÑA
using System;
using KRlHvextBD;

namespace Example
{
    /// <summary>
    /// Reads host, port, user and password from args[0] to args[3] and does not check how many were
    /// given.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var lObjGateway = new KRlHvext())
            {
                // The gateway is pointed at the server before any call, and the login below must
                // succeed before the other calls are accepted.
                lObjGateway.Set_Appserver(args[0], args[1]);

                object lObjDataOut;
                string lStError;
                // The user and password go as a two-element array. Zero means the session is
                // logged in; any other result ends the program after printing the error.
                int lnIResult = lObjGateway.ProgramLogin(new object[] { args[2], args[3] }, out lObjDataOut, out lStError);
                Console.WriteLine("ProgramLogin: " + lnIResult + " " + lStError);
                if (lnIResult != 0)
                    return;

                lObjGateway.AsignaEmpresa(new object[] { "EMPRESA1" });
                Console.WriteLine("BuscarFechaServidor: " + lObjGateway.BuscarFechaServidor());

                lnIResult = lObjGateway.DiviPol(new object[] { "11" }, out lObjDataOut, out lStError);
                // The cast assumes the data comes back as an array. For "11" the server in this
                // document answers { "11", "BOGOTA D.C." }.
                Console.WriteLine("DiviPol: " + lnIResult + " " + string.Join(" ", (object[])lObjDataOut) + lStError);
            }
        }
    }
}
