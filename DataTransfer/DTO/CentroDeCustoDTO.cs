/*
 * A cost centre of a business unit, carrying the unit's name for display, its type, and an origin
 * with its id.
 */
namespace DataTransfer.DTO
{
    public class CentroDeCustoDTO
    {
        public string NomeDaUnidade { get; set; }
        public string Nome { get; set; }
        public int IdUnidade { get; set; }
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Tipo { get; set; }
        public string Origem { get; set; }
        /// <summary>
        /// Pairs with Origem; it is a plain int, so it reads 0 when no origin was set.
        /// </summary>
        public int IdOrigem { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
