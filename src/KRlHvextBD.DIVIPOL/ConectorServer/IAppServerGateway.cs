/*
 * Declares the COM-visible interface, with its own fixed GUID, that KRlHvext implements so COM
 * clients can choose a server, log in, read the server date and exchange data arrays with the
 * service.
 */
using System;
using System.Runtime.InteropServices;

namespace KRlHvextBD
{
    [ComVisible(true)]
    [Guid("47D9BD9B-169A-4CE0-A130-C93F2467C30B")]
    public interface IAppServerGateway
    {
        /// <summary>
        /// Must be called before any other member, because KRlHvext builds its service channel here
        /// and keeps the server and port for later reconnects.
        /// </summary>
        void Set_Appserver(string pStServidor, string pStPuerto);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
       
        int Generic(object pDataIN, out object pDataOUT);
        
        DateTime BuscarFechaServidor();
        
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua
                , string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int DiviPol(object pDataIn, out object pDataOut, out string pStError);
    }
}
