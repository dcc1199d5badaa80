/*
 * Holds one performance line per animal. It carries the animal's codes and identity, its entry and
 * exit data, last weighing and carcass figures. Its costs are split into fixed, variable, feed,
 * vaccines and medicines, freight and commission. Exit, last-weighing and carcass values are
 * nullable, so an animal without them still fits. Entry date, weight and value always hold a
 * value, which is the default if unset.
 */
namespace DataTransfer.DTO
{
    public class DesempenhoPorAnimalDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.DesempenhoPorAnimalDTO.Item> Itens { get; set; }

        public class Item
        {
            public string Categoria { get; set; }
            public string Codigo { get; set; }
            public string Codigo2 { get; set; }
            public string Codigo3 { get; set; }
            /// <summary>
            /// ConsumoDeRacao is an int, unlike the decimal weights and values, so any fraction is
            /// lost when it is filled.
            /// </summary>
            public int ConsumoDeRacao { get; set; }
            public decimal CustoFixo { get; set; }
            public decimal CustoVariavel { get; set; }
            public System.DateTime DataDaEntrada { get; set; }
            public System.DateTime? DataDaSaida { get; set; }
            public System.DateTime? DataDaUltimaPesagem { get; set; }
            public int IdAnimal { get; set; }
            public int IdCentroDeCusto { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDaRaca { get; set; }
            public string NomeDoLocal { get; set; }
            public decimal? PesoCarcaca { get; set; }
            public decimal PesoDeEntrada { get; set; }
            public decimal? PesoDeSaida { get; set; }
            public string Procedencia { get; set; }
            public decimal? RendimentoCarcaca { get; set; }
            public string TipoDeSaida { get; set; }
            public decimal? UltimoPeso { get; set; }
            public decimal ValorComissao { get; set; }
            public decimal ValorDeEntrada { get; set; }
            public decimal? ValorDeSaida { get; set; }
            public decimal ValorFrete { get; set; }
            public decimal ValorRacoes { get; set; }
            public decimal ValorVacinasEMedicamentos { get; set; }
        }
    }
}
