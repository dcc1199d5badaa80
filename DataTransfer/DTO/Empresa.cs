/*
 * Describes a company with its id, its name and its list of suppliers.
 */
namespace DataTransfer.DTO
{
    public class Empresa
    {
        public System.Collections.Generic.List<DataTransfer.DTO.Fornecedor> Fornecedores { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
