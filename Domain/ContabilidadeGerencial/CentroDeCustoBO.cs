/*
 * Holds a cost centre: its unit, type, period and active flag. It also carries optional production
 * figures (capacity, quantity produced, stock item and unit of measure), plus an origin name and
 * id.
 */
namespace Domain.ContabilidadeGerencial
{
    public class CentroDeCustoBO : BasicBO
    {
        public bool Ativo { get; set; }
        public int? Capacidade { get; set; }
        public int? IdItemDeEstoque { get; set; }
        public int IdUnidade { get; set; }
        public int? IdUnidadeDeMedida { get; set; }
        public string Periodo { get; set; }
        public int? QuantidadeProduzida { get; set; }
        public string Tipo { get; set; }
        public int IdOrigem { get; set; }
        public string Nome { get; set; }
        public string Origem { get; set; }
    }
}
