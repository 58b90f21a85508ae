/*
 * Integration tests that host the WCF server from KRlHvextServer on a fresh local port, point a
 * KRlHvext gateway at it and check each gateway call against what the server computes. xUnit
 * builds a new instance per test, so each test gets its own host from the constructor, and Dispose
 * aborts it. Most tests log in first because the server rejects calls from a session that has not
 * run ProgramLogin. The last tests restart the host mid-test to show that EjecutarSQL recovers
 * from a lost session while Generic reports a timeout message.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using KRlHvextBD;
using KRlHvextServer;
using Xunit;

namespace KRlHvextBD.Tests
{
    public class KRlHvextTests : IDisposable
    {
        /// <summary>
        /// Interlocked.Increment makes the first port 18701 and gives each instance a different
        /// port even if instances are created concurrently.
        /// </summary>
        private static int g_siguientePuerto = 18700;

        /// <summary>
        /// Field initializers run before the constructor, so the port is ready when the host is
        /// opened.
        /// </summary>
        private readonly string g_puerto = Interlocked.Increment(ref g_siguientePuerto).ToString();

        /// <summary>
        /// Not readonly because ReiniciarHost replaces it.
        /// </summary>
        private ServiceHost g_host;

        private readonly KRlHvext g_gateway = new KRlHvext();

        public KRlHvextTests()
        {
            g_host = KRlHvextServicio.Abrir(g_puerto);
            g_gateway.Set_Appserver("localhost", g_puerto);
        }

        public void Dispose()
        {
            // Abort drops open sessions at once instead of waiting for them to close.
            g_host.Abort();
        }

        private int Login(string usuario, string clave, out object pDataOUT, out string pStError)
        {
            return g_gateway.ProgramLogin(new object[] { usuario, clave }, out pDataOUT, out pStError);
        }

        /// <summary>
        /// The default user is "ana". The password "clave" is non-empty, so the server accepts it
        /// and returns 0.
        /// </summary>
        private void Login(string usuario = "ana")
        {
            object lObjDataOut;
            string lStError;
            Assert.Equal(0, Login(usuario, "clave", out lObjDataOut, out lStError));
        }

        private void ReiniciarHost()
        {
            // The new host on the same port has no session for this gateway, so its existing
            // connection and login are lost.
            g_host.Abort();
            g_host = KRlHvextServicio.Abrir(g_puerto);
        }

        [Fact]
        public void ProgramLogin_DevuelveElUsuarioOElErrorDelServidor()
        {
            object lObjDataOut;
            string lStError;
            // An empty password makes the server return 1 with its error text.
            Assert.Equal(1, Login("ana", "", out lObjDataOut, out lStError));
            Assert.Equal("Usuario o contraseña vacíos", lStError);

            Assert.Equal(0, Login("ana", "clave", out lObjDataOut, out lStError));
            Assert.Equal(new object[] { "ana" }, lObjDataOut);
        }

        [Fact]
        public void AS_ApplyUpdates_y_AS_GetRecords_EscribenYLeenRegistros()
        {
            Login();
            int lnIErrores, lnIRecs;
            object lObjOwner = null, lObjParams = new object[] { "p" };
            // The server returns null here, and the gateway is expected to turn that into
            // DBNull.Value.
            Assert.Equal(DBNull.Value, g_gateway.AS_ApplyUpdates("empleados", new object[] { "r1", "r2" }, 0, out lnIErrores, ref lObjOwner));
            Assert.Equal(0, lnIErrores);

            // A Count of -1 means all rows, so both applied rows come back and RecsOut is 2.
            Assert.Equal(new object[] { "r1", "r2" }, g_gateway.AS_GetRecords("empleados", -1, out lnIRecs, 0, "SELECT", ref lObjParams, ref lObjOwner));
            Assert.Equal(2, lnIRecs);
            // Row is a zero-based index into the provider's list, so 1 gives "r2".
            Assert.Equal("r2", g_gateway.AS_RowRequest("empleados", 1, 0, ref lObjOwner));
            // Contains rather than equality, because provider storage is static and other tests
            // add their own providers to it.
            Assert.Contains("empleados", ((string)g_gateway.AS_GetProviderNames()).Split(','));
        }

        [Fact]
        public void AS_Execute_y_AS_GetParams_LlevanLosParams()
        {
            Login();
            object lObjOwner = null, lObjParams = new object[] { "p1", 5 };
            // The server stores these Params and replaces them with the number of rows held for
            // "nomina". None were applied to it, so the value is 0.
            g_gateway.AS_Execute("nomina", "UPDATE", ref lObjParams, ref lObjOwner);
            Assert.Equal(0, lObjParams);
            Assert.Equal(new object[] { "p1", 5 }, g_gateway.AS_GetParams("nomina", ref lObjOwner));
            Assert.Equal(new object[] { "d" }, g_gateway.AS_DataRequest("nomina", new object[] { "d" }));
        }

        [Fact]
        public void Generic_DevuelveUsuarioYEmpresaAsignadaConLoEnviado()
        {
            Login();
            object lObjDataOut;
            g_gateway.AsignaEmpresa(new object[] { "EMP1" });
            // The result is the count of items sent (2). The output puts the user and the assigned
            // company before them.
            Assert.Equal(2, g_gateway.Generic(new object[] { "a", 7 }, out lObjDataOut));
            Assert.Equal(new object[] { "ana", "EMP1", "a", 7 }, lObjDataOut);
        }

        [Fact]
        public void BuscarFechaServidor_DevuelveLaFechaDelServidor()
        {
            Login();
            // Both ends share the machine clock, so one minute either way is enough margin.
            Assert.InRange(g_gateway.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidas_LlegaAlServidorConElUsuario()
        {
            // The user name carries the port because Salidas is a static list shared by every
            // test. The lock matches the one the server takes when adding to it.
            Login("salidas" + g_puerto);
            g_gateway.ActualizarSalidas("PRG01");
            lock (KRlHvextServicio.Salidas)
                Assert.Contains(KRlHvextServicio.Salidas, s => s[0] == "salidas" + g_puerto && s[1] == "PRG01");
        }

        [Fact]
        public void BuscarPathProgramaArreglo_DevuelveUnPathPorPrograma()
        {
            Login();
            object lObjDataOut;
            g_gateway.BuscarPathProgramaArreglo(new object[] { "NM", "RH" }, "-x", "A", "ana", out lObjDataOut);
            // Each program gives "/kactus/" + name + ".exe " + the params string.
            Assert.Equal(new object[] { "/kactus/NM.exe -x", "/kactus/RH.exe -x" }, lObjDataOut);
        }

        [Fact]
        public void GenerarRMT_DevuelveLaCantidadEnviada()
        {
            Login();
            Assert.Equal(3, g_gateway.GenerarRMT(new object[] { 1, 2, 3 }));
        }

        [Fact]
        public void EjecutarSQL_EnviaLaSentenciaOElErrorDelServidor()
        {
            Login();
            object lObjDataOut;
            string lStError;
            Assert.Equal(0, g_gateway.EjecutarSQL(new object[] { "SELECT 1" }, out lObjDataOut, out lStError));
            Assert.Equal(new object[] { "SELECT 1" }, lObjDataOut);
            // An empty statement gives 1 and the server's error text.
            Assert.Equal(1, g_gateway.EjecutarSQL(new object[] { "" }, out lObjDataOut, out lStError));
            Assert.Equal("La sentencia SQL está vacía", lStError);
        }

        [Fact]
        public void DiviPol_BuscaElDepartamento()
        {
            Login();
            object lObjDataOut;
            string lStError;
            Assert.Equal(0, g_gateway.DiviPol(new object[] { "05" }, out lObjDataOut, out lStError));
            Assert.Equal(new object[] { "05", "ANTIOQUIA" }, lObjDataOut);
            // "99" is not among the three department codes the server knows.
            Assert.Equal(1, g_gateway.DiviPol(new object[] { "99" }, out lObjDataOut, out lStError));
            Assert.Equal("Departamento desconocido: 99", lStError);
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            Login();
            g_gateway.Dispose();
            // After Dispose, a call is expected to fail with COMException.
            Assert.Throws<COMException>(() => g_gateway.BuscarFechaServidor());
        }

        [Fact]
        public void DBNull_y_Escalares_SeEnvianComoArreglos()
        {
            Login();
            object lObjDataOut, lObjOwner = null, lObjParams = DBNull.Value;
            int lnIRecs;
            g_gateway.Generic(DBNull.Value, out lObjDataOut);
            // The output holds the user, null for the company (none was assigned), then the
            // DBNull, which reaches the server as a one-element array holding "".
            Assert.Equal(new object[] { "ana", null, "" }, lObjDataOut);
            Assert.Equal(new object[] { "" }, g_gateway.AS_DataRequest("x", DBNull.Value));

            g_gateway.AS_GetRecords("x", -1, out lnIRecs, 0, null, ref lObjParams, ref lObjOwner);
            // A null CommandText arrives as "" and DBNull Params as { "" }. Afterwards Params is
            // expected to read back as "".
            Assert.Equal(new object[] { "", new object[] { "" } }, lObjOwner);
            Assert.Equal("", lObjParams);
            lObjParams = 4;
            g_gateway.AS_GetRecords("x", -1, out lnIRecs, 0, "C", ref lObjParams, ref lObjOwner);
            // A scalar Params of 4 is expected to arrive wrapped as { 4 }.
            Assert.Equal(new object[] { "C", new object[] { 4 } }, lObjOwner);
        }

        [Fact]
        public void FallaDelServidor_LlegaComoCOMException()
        {
            // Without a login the server throws a FaultException, and its message is expected to
            // reach the caller as the COMException message.
            var lObjEx = Assert.Throws<COMException>(() => g_gateway.AsignaEmpresa(new object[] { "EMP1" }));
            Assert.Equal("La sesión no ha ingresado: llame primero a ProgramLogin", lObjEx.Message);
        }

        [Fact]
        public void ConexionPerdida_EjecutarSQLReconectaYGenericNo()
        {
            Login();
            ReiniciarHost();
            object lObjDataOut;
            string lStError;
            // After the restart, EjecutarSQL still succeeds, so the gateway is expected to have
            // logged in again on the new host.
            Assert.Equal(0, g_gateway.EjecutarSQL(new object[] { "SELECT 2" }, out lObjDataOut, out lStError));
            Assert.Equal(new object[] { "SELECT 2" }, lObjDataOut);

            ReiniciarHost();
            // Generic gets no such retry and is expected to fail with a message ending in the
            // inactivity text.
            var lObjEx = Assert.Throws<COMException>(() => g_gateway.Generic(new object[] { "a" }, out lObjDataOut));
            Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", lObjEx.Message);
        }

        [Fact]
        public void ConexionPerdida_ReingresoRechazadoLlegaAlLlamador()
        {
            object lObjDataOut;
            string lStError;
            Assert.Equal(1, Login("ana", "", out lObjDataOut, out lStError));
            ReiniciarHost();
            // The only login had an empty password, so EjecutarSQL's attempt to log in again
            // fails, and the server's login error becomes the exception message.
            var lObjEx = Assert.Throws<COMException>(() => g_gateway.EjecutarSQL(new object[] { "SELECT 3" }, out lObjDataOut, out lStError));
            Assert.Equal("Usuario o contraseña vacíos", lObjEx.Message);
        }
    }
}
