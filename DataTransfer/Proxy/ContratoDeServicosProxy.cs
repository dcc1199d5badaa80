/*
 * A service contract as listed: number, client, project name, and start and end dates.
 */
namespace DataTransfer.Proxy
{
    public class ContratoDeServicosProxy
    {
        public int Id { get; set; }
        public string NumeroContrato { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public string NomeDoProjeto { get; set; }
        public System.DateTime DataInicio { get; set; }
        public System.DateTime DataTermino { get; set; }
    }
}
