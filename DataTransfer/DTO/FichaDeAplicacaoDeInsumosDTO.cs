/*
 * One input-application sheet for a farm, crop year and storage place on a date, listing the
 * applications made to each field with dose, area and total quantity.
 */
namespace DataTransfer.DTO
{
    public class FichaDeAplicacaoDeInsumosDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdFazenda { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public System.DateTime DataDaAplicacao { get; set; }
        public System.DateTime? DataAtualizacao { get; set; }
        public string NomeDoAutor { get; set; }
        public System.Collections.Generic.List<Aplicacao> Aplicacoes { get; set; }

        public class Aplicacao
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            /// <summary>
            /// Each application carries a Guid besides its Id and repeats the sheet's crop year and
            /// farm ids; nothing here keeps those copies in step.
            /// </summary>
            public System.Guid Uid { get; set; }
            public int IdFicha { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdFazenda { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdLavoura { get; set; }
            public decimal Dose { get; set; }
            public decimal Area { get; set; }
            public decimal QuantidadeTotal { get; set; }
        }
    }
}
