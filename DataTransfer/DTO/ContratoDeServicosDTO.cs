/*
 * Holds a service contract with its items and their instalments, and keeps items the user removed
 * in a separate list. Both lists start empty rather than null, so AdicionaItens and
 * ContemParcelasFaturadas work on a new object; both need the lists non-null.
 * ContemParcelasFaturadas looks at removed items too, so removing an item with billed instalments
 * still reports the contract as billed.
 */
namespace DataTransfer.DTO
{
    public class ContratoDeServicosDTO
    {
        public bool Ativo { get; set; }
        public System.DateTime DataContratacao { get; set; }
        public System.DateTime? DataDoUltimoReajuste { get; set; }
        public System.DateTime DataInicio { get; set; }
        public System.DateTime DataTermino { get; set; }
        public string FormaDeCobranca { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdRepresentante { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public bool Integracao { get; set; }
        public string NomeDoIndiceDeReajuste { get; set; }
        public string NomeDoProjeto { get; set; }
        public string NumeroContrato { get; set; }
        public string Observacao { get; set; }
        public string SituacaoDoProjeto { get; set; }
        public byte[] TimeStamp { get; set; }
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();
        /// <summary>Items removed by the user: deleted on save, unless they hold billed instalments.</summary>
        public System.Collections.Generic.List<Item> ItensExcluidos { get; set; } = new System.Collections.Generic.List<Item>();

        /// <summary>
        /// Appends without checking for duplicates or clearing, so calling it twice with the same
        /// items lists them twice.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Item> itens) => Itens.AddRange(itens);
        /// <summary>
        /// True if any kept or removed item holds a billed instalment; e.g. a contract whose only
        /// billed item was moved to ItensExcluidos still returns true. Empty lists give false.
        /// </summary>
        public bool ContemParcelasFaturadas() => Itens.Exists(i => i.ContemParcelasFaturadas()) || ItensExcluidos.Exists(i => i.ContemParcelasFaturadas());

        public class Item
        {
            public int Id { get; set; }
            public int IdContrato { get; set; }
            /// <summary>
            /// Starts empty; an item with no instalments reports no billed ones.
            /// </summary>
            public System.Collections.Generic.List<Parcela> Parcelas { get; set; } = new System.Collections.Generic.List<Parcela>();
            /// <summary>Instalments already billed ("Faturado") or received in advance billing ("Compensado").</summary>
            public bool ContemParcelasFaturadas() => Parcelas.Exists(p => p.Situacao == "Faturado" || p.Situacao == "Compensado");
            public decimal Comissao { get; set; }
            public string DescricaoParaNF { get; set; }
            public int DiaDeVencimento { get; set; }
            public string FormaDeRemuneracao { get; set; }
            public int IdContaDeReceita { get; set; }
            public int IdSacado { get; set; }
            public int IdServico { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal ValorTotal { get; set; }
            public System.DateTime? VencimentoPrimeiraFatura { get; set; }
        }

        public class Parcela
        {
            public System.DateTime DataDeVencimento { get; set; }
            public int Id { get; set; }
            public int IdItem { get; set; }
            public int IdSacado { get; set; }
            public string NomeDoSacado { get; set; }
            public string NumeroDaNotaFiscal { get; set; }
            /// <summary>
            /// ContemParcelasFaturadas compares this with exact, case-sensitive strings, so
            /// "faturado" in lower case would not count as billed.
            /// </summary>
            public string Situacao { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
