/*
 * A party that can be a client, a supplier or an employee at once, each as a separate flag, with
 * name, trade name, CNPJ/CPF and active flag.
 */
namespace DataTransfer.Proxy
{
    public class ClienteFornecedorProxy
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string NomeFantasia { get; set; }
        public string CnpjCpf { get; set; }
        public bool IsCliente { get; set; }
        public bool IsFornecedor { get; set; }
        public bool IsFuncionario { get; set; }
        public bool IsAtivo { get; set; }
    }
}
