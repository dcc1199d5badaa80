/*
 * Pairs a supplier's id and name with its financing contracts, reusing the contract type nested in
 * ArvoreDeContratosDeFinanciamentoDTO.
 */
namespace DataTransfer.DTO
{
    public class Fornecedor
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeFinanciamentoDTO.Contrato> Contratos { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
