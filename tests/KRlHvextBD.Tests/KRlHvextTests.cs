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
        private static int g_siguientePuerto = 18700;

        private readonly string g_puerto = Interlocked.Increment(ref g_siguientePuerto).ToString();

        private ServiceHost g_host;

        private readonly KRlHvext g_gateway = new KRlHvext();

        public KRlHvextTests()
        {
            g_host = KRlHvextServicio.Abrir(g_puerto);
            g_gateway.Set_Appserver("localhost", g_puerto);
        }

        public void Dispose()
        {
            g_host.Abort();
        }

        private int Login(string usuario, string clave, out object pDataOUT, out string pStError)
        {
            return g_gateway.ProgramLogin(new object[] { usuario, clave }, out pDataOUT, out pStError);
        }

        private void Login(string usuario = "ana")
        {
            object lObjDataOut;
            string lStError;
            Assert.Equal(0, Login(usuario, "clave", out lObjDataOut, out lStError));
        }

        private void ReiniciarHost()
        {
            g_host.Abort();
            g_host = KRlHvextServicio.Abrir(g_puerto);
        }

        [Fact]
        public void ProgramLogin_DevuelveElUsuarioOElErrorDelServidor()
        {
            object lObjDataOut;
            string lStError;
            Assert.Equal(1, Login("ana", "", out lObjDataOut, out lStError));
            Assert.Equal("Usuario o contraseña vacíos", lStError);

            Assert.Equal(0, Login("ana", "clave", out lObjDataOut, out lStError));
            Assert.Equal(new object[] { "ana" }, lObjDataOut);
        }
    }
}
