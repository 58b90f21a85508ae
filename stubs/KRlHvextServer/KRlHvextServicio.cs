// Stand-in: el servidor de aplicaciones Kactus (el otro extremo de IKRlHvextWCF), otro programa
// que no se puede obtener aquí. Cada respuesta se calcula con lo recibido y con la sesión.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using KactusDiscovery;
using KRlHvextBD.ServiceReference;

namespace KRlHvextServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KRlHvextServicio : IKRlHvextWCF
    {
        private static readonly Dictionary<string, List<object>> g_proveedores = new Dictionary<string, List<object>>();

        private static readonly Dictionary<string, object> g_params = new Dictionary<string, object>();

        private static readonly Dictionary<string, string> g_departamentos = new Dictionary<string, string>
        {
            { "05", "ANTIOQUIA" }, { "11", "BOGOTA D.C." }, { "76", "VALLE DEL CAUCA" }
        };

        public static readonly List<string[]> Salidas = new List<string[]>();

        private string g_usuario;

        private string g_empresa;

        public static ServiceHost Abrir(string puerto)
        {
            var lObjHost = new ServiceHost(typeof(KRlHvextServicio));
            var lObjEndpoint = lObjHost.AddServiceEndpoint(typeof(IKRlHvextWCF), new NetTcpBinding(SecurityMode.Transport),
                "net.tcp://localhost:" + puerto + "/" + typeof(IKRlHvextWCF).Name);
            TiposConocidosBehavior.Aplicar(lObjEndpoint.Contract);
            lObjHost.Open();
            return lObjHost;
        }

        private void ValidarSesion()
        {
            if (g_usuario == null)
                throw new FaultException("La sesión no ha ingresado: llame primero a ProgramLogin");
        }

        private static List<object> Registros(string ProviderName)
        {
            List<object> lObjRegistros;
            if (!g_proveedores.TryGetValue(ProviderName, out lObjRegistros))
                g_proveedores[ProviderName] = lObjRegistros = new List<object>();
            return lObjRegistros;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidarSesion();
            lock (g_proveedores)
                Registros(ProviderName).AddRange((object[])Delta);
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            ValidarSesion();
            object[] lary_Registros;
            lock (g_proveedores)
                lary_Registros = Registros(ProviderName).Take(Count == -1 ? int.MaxValue : Count).ToArray();
            RecsOut = lary_Registros.Length;
            OwnerData = new object[] { CommandText, Params };
            return lary_Registros;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            ValidarSesion();
            return Data;
        }

        public object AS_GetProviderNames()
        {
            ValidarSesion();
            lock (g_proveedores)
                return string.Join(",", g_proveedores.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            ValidarSesion();
            lock (g_proveedores)
                return g_params[ProviderName];
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            ValidarSesion();
            lock (g_proveedores)
                return Registros(ProviderName)[(int)Row];
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            ValidarSesion();
            lock (g_proveedores)
            {
                g_params[ProviderName] = Params;
                Params = Registros(ProviderName).Count;
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            pStError = "";
            if (string.IsNullOrEmpty(pDataIN[0] as string) || string.IsNullOrEmpty(pDataIN[1] as string))
            {
                pStError = "Usuario o contraseña vacíos";
                return 1;
            }
            g_usuario = (string)pDataIN[0];
            pDataOUT = new object[] { g_usuario };
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = new object[] { g_usuario, g_empresa }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            ValidarSesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            ValidarSesion();
            lock (Salidas)
                Salidas.Add(new[] { g_usuario, pStCodProg });
            Console.WriteLine("Salida: " + g_usuario + " " + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pArrPrograma.Select(p => (object)("/kactus/" + p + ".exe " + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            ValidarSesion();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            ValidarSesion();
            g_empresa = (string)pDataIN[0];
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            ValidarSesion();
            pDataOUT = null;
            pStError = "";
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "La sentencia SQL está vacía";
                return 1;
            }
            pDataOUT = new object[] { pDataIN[0] };
            return 0;
        }

        public int DiviPol(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            ValidarSesion();
            string lStNombre;
            pDataOut = null;
            pStError = "";
            if (!g_departamentos.TryGetValue((string)pDataIn[0], out lStNombre))
            {
                pStError = "Departamento desconocido: " + pDataIn[0];
                return 1;
            }
            pDataOut = new object[] { pDataIn[0], lStNombre };
            return 0;
        }
    }
}
