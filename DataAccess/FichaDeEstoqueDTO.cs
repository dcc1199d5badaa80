using System.Linq;
namespace DataAccess
{
    public class FichaDeEstoqueDTO
    {
        public System.Collections.Generic.List<DataAccess.FichaDeEstoqueDTO.Detalhe> Detalhes { get; set; }
        public DataAccess.FichaDeEstoqueDTO.ItemDeEstoqueClass ItemDeEstoque { get; set; }
        public DataAccess.FichaDeEstoqueDTO.LocalDeArmazenagemClass LocalDeArmazenagem { get; set; }
        public string NumeroDoLote { get; set; }
        public DataAccess.FichaDeEstoqueDTO.PeriodoClass Periodo { get; set; }

        public class Detalhe
        {
            public decimal? CustoMedio { get; set; }
            public string Historico { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            /// <summary>The stock movement (attached entity) the line shows; null on the opening and total lines.</summary>
            public Domain.entity.MovimentoDeEstoque Movimento { get; set; }
            /// <summary>The fuel fill-up the movement came from (fuel stores, when asked).</summary>
            public DataTransfer.DTO.AbastecimentoDeCombustivelDTO Abastecimento { get; set; }
            public decimal? QuantidadeEntrada { get; set; }
            public decimal? QuantidadeSaida { get; set; }
            public decimal? QuantidadeSaldo { get; set; }
            public decimal? ValorEntrada { get; set; }
            public decimal? ValorSaida { get; set; }
            public decimal? ValorSaldo { get; set; }
        }

        public class ItemDeEstoqueClass
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string AbreviaturaDaUnidade { get; set; }
        }

        public class LocalDeArmazenagemClass
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        /// <summary>
        /// Runs the balance down the movement lines, in their order, from the opening line: an entry adds its quantity and value,
        /// an exit takes its quantity at the average cost before it (its value is set so), and each line's average cost is its
        /// balance's value over its quantity (kept from the line before when nothing is left). The opening and total lines stay.
        /// </summary>
        public void CalculaSaldos()
        {
            var anterior = Detalhes.FirstOrDefault(d => d.IsSaldoInicial);
            if (anterior == null) return;
            foreach (var d in Detalhes.Where(d => !d.IsSaldoInicial && !d.IsSaldoFinal))
            {
                if ((d.QuantidadeSaida ?? 0) != 0)
                    d.ValorSaida = decimal.Round(d.QuantidadeSaida.Value * (anterior.CustoMedio ?? 0), 2);
                d.QuantidadeSaldo = (anterior.QuantidadeSaldo ?? 0) + (d.QuantidadeEntrada ?? 0) - (d.QuantidadeSaida ?? 0);
                d.ValorSaldo = (anterior.ValorSaldo ?? 0) + (d.ValorEntrada ?? 0) - (d.ValorSaida ?? 0);
                d.CustoMedio = d.QuantidadeSaldo == 0 ? anterior.CustoMedio : decimal.Round(d.ValorSaldo.Value / d.QuantidadeSaldo.Value, 4);
                anterior = d;
            }
        }

        public class PeriodoClass
        {
            public System.DateTime? DataFinal { get; set; }
            public System.DateTime? DataInicial { get; set; }
        }
    }
}
