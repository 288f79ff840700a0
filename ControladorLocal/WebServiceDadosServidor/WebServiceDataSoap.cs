/*
 * Declares the WCF SOAP contract for an operation returning the server's current date and time,
 * bound to client settings by its configuration name.
 */
namespace ControladorLocal.WebServiceDadosServidor {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="WebServiceDadosServidor.WebServiceDataSoap")]
    public interface WebServiceDataSoap {
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DataHoraAtualServer", ReplyAction="*")]
		System.DateTime DataHoraAtualServer();
        /// <summary>
        /// Shares the synchronous operation's action, so callers may await it instead.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DataHoraAtualServer", ReplyAction="*")]
        System.Threading.Tasks.Task<System.DateTime> DataHoraAtualServerAsync();
    }
}
