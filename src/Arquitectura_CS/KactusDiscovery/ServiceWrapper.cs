/*
 * Builds a WCF client channel for a contract over net.tcp with transport security, addressed by
 * host, port and the contract's type name. Before the channel is created, it replaces each
 * operation's data contract serializer behavior with one that hands the serializer that
 * operation's own known types. KRlHvextServicio.Abrir calls the same Aplicar on its endpoint, so
 * both ends serialize with the same known types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string pStServidor, string pStPuerto)
        {
            var lObjFactory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport),
                new EndpointAddress("net.tcp://" + pStServidor + ":" + pStPuerto + "/" + typeof(T).Name));
            // Runs before CreateChannel so the channel is built with the replaced behaviors.
            TiposConocidosBehavior.Aplicar(lObjFactory.Endpoint.Contract);
            Channel = lObjFactory.CreateChannel();
        }

        public T Channel { get; private set; }
    }

    // El WCF de Mono ignora [ServiceKnownType] en operaciones síncronas: se entregan al serializador los KnownTypes de cada operación.
    public class TiposConocidosBehavior : DataContractSerializerOperationBehavior
    {
        private readonly OperationDescription g_operacion;

        public TiposConocidosBehavior(OperationDescription operacion) : base(operacion)
        {
            g_operacion = operacion;
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            // The knownTypes list passed in is ignored. The operation's KnownTypes are used
            // instead.
            return base.CreateSerializer(type, name, ns, g_operacion.KnownTypes);
        }

        public static void Aplicar(ContractDescription contrato)
        {
            foreach (OperationDescription lObjOperacion in contrato.Operations)
            {
                // The default behavior is removed first, so the operation does not also carry the
                // standard serializer behavior.
                lObjOperacion.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                lObjOperacion.Behaviors.Add(new TiposConocidosBehavior(lObjOperacion));
            }
        }
    }
}
