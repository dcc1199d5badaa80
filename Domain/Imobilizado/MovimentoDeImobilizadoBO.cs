/*
 * Records one movement of a fixed-asset item: its type, amount, movement date and the user who
 * made it, plus an optional reference date and an optional agricultural year.
 */
namespace Domain.Imobilizado
{
    public class MovimentoDeImobilizadoBO : Domain.BasicBO
    {
        public System.DateTime? DataDeReferencia { get; set; }
        public System.DateTime DataDoMovimento { get; set; }
        public int Id { get; set; }
        public int? IdAnoAgricola { get; set; }
        public int IdItem { get; set; }
        public int IdTipo { get; set; }
        public int IdUsuario { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }
    }
}
