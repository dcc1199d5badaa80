/*
 * Describes a material requisition from a storage location: its header, the requested stock lines,
 * the stock movements tied to it, the orders it serves and the plots of those orders. The four
 * lists are plain properties with no initializer, so each stays null until a caller assigns it.
 * Nothing here links entries across the lists beyond the ids they carry.
 */
namespace DataTransfer.DTO
{
    public class RequisicaoDeMaterialDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// Raw version bytes of the requisition; each Ordem carries its own TimeStamp apart from
        /// this one.
        /// </summary>
        public byte[] TimeStamp { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public string NomeDoLocalDeArmazenagem { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public string NomeRequisitante { get; set; }
        public int? IdAprovador { get; set; }
        public int IdAnoAgricola { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public string Situacao { get; set; }
        public string Observacao { get; set; }
        public string Origem { get; set; }
        public System.Collections.Generic.List<Item> Itens { get; set; }
        /// <summary>
        /// Each Movimento points at its source through the Origem text and IdOrigem pair, not
        /// through a typed reference.
        /// </summary>
        public System.Collections.Generic.List<Movimento> Movimentos { get; set; }
        public System.Collections.Generic.List<Ordem> Ordens { get; set; }
        /// <summary>
        /// Each Lavoura carries both IdRequisicao and IdOrdem, so entries from different orders can
        /// sit in this one list.
        /// </summary>
        public System.Collections.Generic.List<Lavoura> Lavouras { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public int IdRequisicaoDeMaterial { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public decimal Quantidade { get; set; }
            public string Destino { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            /// <summary>
            /// A plain decimal, so a missing reading and a reading of zero look the same.
            /// </summary>
            public decimal LeituraHorimetro { get; set; }
            public string Especialidade { get; set; }
            public int? IdContaDebito { get; set; }
            public string NumeroDoLote { get; set; }
        }

        public class Movimento
        {
            public int IdMovimento { get; set; }
            public string Origem { get; set; }
            public int IdOrigem { get; set; }
            /// <summary>
            /// DataReferencia is nullable while Quantidade and Valor are not, so a movement with no
            /// value carries 0.
            /// </summary>
            public System.DateTime? DataReferencia { get; set; }
            public int IdItem { get; set; }
            public string NomeDoItem { get; set; }
            public string Natureza { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
        }

        public class Lavoura
        {
            public int IdRequisicao { get; set; }
            public int IdOrdem { get; set; }
            public int IdLavoura { get; set; }
            public string CodigoDoTalhao { get; set; }
            public decimal Area { get; set; }
        }

        public class Ordem
        {
            public decimal AreaTotal { get; set; }
            public string CodigoDoTalhao { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime DataDeExecucaoFinal { get; set; }
            public System.DateTime DataDeExecucaoInicial { get; set; }
            public int Id { get; set; }
            public int IdOrdemDeServico { get; set; }
            public int IdRequisicaoDeMaterial { get; set; }
            public string NomeDaCultura { get; set; }
            /// <summary>
            /// A stored count; it is not derived from the Lavouras list of the enclosing
            /// requisition.
            /// </summary>
            public int NumeroDeLavouras { get; set; }
            public string Situacao { get; set; }
            public byte[] TimeStamp { get; set; }
        }
    }
}
