/*
 * Lists companies for a financing-contract tree; Contrato carries a contract's id, number and year
 * of contracting.
 */
namespace DataTransfer.DTO
{
    public class ArvoreDeContratosDeFinanciamentoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.Empresa> Empresas { get; set; }

        public class Contrato
        {
            public int AnoDeContratacao { get; set; }
            public int Id { get; set; }
            public string Numero { get; set; }
        }
    }
}
