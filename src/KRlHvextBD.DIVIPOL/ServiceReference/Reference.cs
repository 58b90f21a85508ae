namespace KRlHvextBD.ServiceReference {
    /// <summary>
    /// Defines the IKRlHvextWCF interface's operations.
    /// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKRlHvextWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IKRlHvextWCF {
    
    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="ProviderName">ProviderName param of type System.String.</param>
    /// <param name="Delta">Delta param of type System.Object.</param>
    /// <param name="MaxErrors">MaxErrors param of type System.Int32.</param>
    /// <param name="ErrorCount">ErrorCount param of type System.Int32.</param>
    /// <param name="OwnerData">OwnerData param of type System.Object</param>
    /// <returns>The parameter named OwnerData has type System.Object.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKRlHvextWCF/AS_ApplyUpdatesResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    object AS_ApplyUpdates (string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="ProviderName">ProviderName param of type System.String.</param>
    /// <param name="Count">Count param of type System.Int32.</param>
    /// <param name="RecsOut">RecsOut param of type System.Int32.</param>
    /// <param name="Options">Options param of type System.Int32.</param>
    /// <param name="CommandText">CommandText param of type System.String.</param>
    /// <param name="Params">Params param of type System.Object[].</param>
    /// <param name="OwnerData">OwnerData param of type System.Object</param>
    /// <returns>The parameter named OwnerData has type System.Object.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/AS_GetRecords", ReplyAction="http://kactus/IKRlHvextWCF/AS_GetRecordsResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    object AS_GetRecords (string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="ProviderName">ProviderName param of type System.String.</param>
    /// <param name="Data">Data param of type System.Object[].</param>
    /// <returns>Has return type System.Object.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/AS_DataRequest", ReplyAction="http://kactus/IKRlHvextWCF/AS_DataRequestResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    object AS_DataRequest (string ProviderName, object[] Data);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <returns>Has return type System.Object.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKRlHvextWCF/AS_GetProviderNamesResponse")]
    object AS_GetProviderNames ();

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="ProviderName">ProviderName param of type System.String.</param>
    /// <param name="OwnerData">OwnerData param of type System.Object</param>
    /// <returns>The parameter named OwnerData has type System.Object.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/AS_GetParams", ReplyAction="http://kactus/IKRlHvextWCF/AS_GetParamsResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    object AS_GetParams (string ProviderName, ref object OwnerData);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="ProviderName">ProviderName param of type System.String.</param>
    /// <param name="Row">Row param of type System.Object.</param>
    /// <param name="RequestType">RequestType param of type System.Int32.</param>
    /// <param name="OwnerData">OwnerData param of type System.Object</param>
    /// <returns>The parameter named OwnerData has type System.Object.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/AS_RowRequest", ReplyAction="http://kactus/IKRlHvextWCF/AS_RowRequestResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    object AS_RowRequest (string ProviderName, object Row, int RequestType, ref object OwnerData);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="ProviderName">ProviderName param of type System.String.</param>
    /// <param name="CommandText">CommandText param of type System.String.</param>
    /// <param name="Params">Params param of type System.Object</param>
    /// <param name="OwnerData">OwnerData param of type System.Object</param>
    /// <remarks>The parameter named Params has type System.Object.<br />
    /// The parameter named OwnerData has type System.Object.</remarks>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/AS_Execute", ReplyAction="http://kactus/IKRlHvextWCF/AS_ExecuteResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    void AS_Execute (string ProviderName, string CommandText, ref object Params, ref object OwnerData);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="pDataIN">pDataIN param of type System.Object[].</param>
    /// <param name="pDataOUT">pDataOUT param of type System.Object[].</param>
    /// <param name="pStError">pStError param of type System.String</param>
    /// <returns>Has return type System.Int32.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/ProgramLogin", ReplyAction="http://kactus/IKRlHvextWCF/ProgramLoginResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    int ProgramLogin (object[] pDataIN, out object[] pDataOUT, out string pStError);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="pDataIN">pDataIN param of type System.Object[].</param>
    /// <param name="pDataOUT">pDataOUT param of type System.Object[]</param>
    /// <returns>Has return type System.Int32.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/Generic", ReplyAction="http://kactus/IKRlHvextWCF/GenericResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    int Generic (object[] pDataIN, out object[] pDataOUT);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <returns>Has return type System.DateTime.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKRlHvextWCF/BuscarFechaServidorResponse")]
    System.DateTime BuscarFechaServidor ();

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="pStCodProg">pStCodProg param of type System.String</param>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/ActualizarSalidas", ReplyAction="http://kactus/IKRlHvextWCF/ActualizarSalidasResponse")]
    void ActualizarSalidas (string pStCodProg);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="pArrPrograma">pArrPrograma param of type System.Object[].</param>
    /// <param name="pStParams">pStParams param of type System.String.</param>
    /// <param name="pStTipUsua">pStTipUsua param of type System.String.</param>
    /// <param name="pStCodUsua">pStCodUsua param of type System.String.</param>
    /// <param name="pDataOUT">pDataOUT param of type System.Object[]</param>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKRlHvextWCF/BuscarPathProgramaArregloResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    void BuscarPathProgramaArreglo (object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="pDataIN">pDataIN param of type System.Object[].</param>
    /// <returns>Has return type System.Int32.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/GenerarRMT", ReplyAction="http://kactus/IKRlHvextWCF/GenerarRMTResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    int GenerarRMT (object[] pDataIN);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="pDataIN">pDataIN param of type System.Object[].</param>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/AsignaEmpresa", ReplyAction="http://kactus/IKRlHvextWCF/AsignaEmpresaResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    void AsignaEmpresa (object[] pDataIN);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="pDataIN">pDataIN param of type System.Object[].</param>
    /// <param name="pDataOUT">pDataOUT param of type System.Object[]</param>
    /// <param name="pStError">pStError param of type System.String</param>
    /// <returns>Has return type System.Int32.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/EjecutarSQL", ReplyAction="http://kactus/IKRlHvextWCF/EjecutarSQLResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    int EjecutarSQL (object[] pDataIN, out object[] pDataOUT, out string pStError);

    /// <summary>
    /// Represents a service operation contract. Part of a message contract.
    /// </summary>
    /// <param name="pDataIn">pDataIn param of type System.Object[].</param>
    /// <param name="pDataOut">pDataOut param of type System.Object[].</param>
    /// <param name="pStError">pStError param of type System.String</param>
    /// <remarks>The parameter named pDataIn has type System.Object[].<br />
    /// The parameter named pDataOut has type System.Object[].</remarks>
    /// <returns>Has return type System.Int32.</returns>
    [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKRlHvextWCF/DiviPol", ReplyAction="http://kactus/IKRlHvextWCF/DiviPolResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
    int DiviPol (object[] pDataIn, out object[] pDataOut, out string pStError);
}
}
