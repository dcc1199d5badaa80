/*
 * An empenho of a company with its dotação and empenho numbers, a validity start and end, and
 * separate parts and services values; not a BasicBO.
 */
namespace Domain.Compras
{
    public class EmpenhoBO
    {
        public System.DateTime DataInicioVigencia { get; set; }
        public System.DateTime DataTerminoVigencia { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NumeroDotacao { get; set; }
        public string NumeroEmpenho { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal ValorPecas { get; set; }
        public decimal ValorServicos { get; set; }
    }
}
