/*
 * Holds a service contract and its items as plain data. Neither class derives from BasicBO, so
 * nothing announces changes and a new contract Id never reaches Item.IdContrato.
 */
namespace Domain
{
    public class ContratoDeServicosBO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();
        /// <summary>
        /// Appends to Itens without a null check, so it throws if Itens was set to null.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Item> itens) => Itens.AddRange(itens);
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
        public string NomeDoIndiceDeReajuste { get; set; }
        public string NomeDoProjeto { get; set; }
        public string NumeroContrato { get; set; }
        public string Observacao { get; set; }
        public string SituacaoDoProjeto { get; set; }
        public byte[] TimeStamp { get; set; }

        public class Item
        {
            public decimal Comissao { get; set; }
            public string DescricaoParaNF { get; set; }
            /// <summary>
            /// A plain int; no range such as 1 to 31 is enforced here.
            /// </summary>
            public int DiaDeVencimento { get; set; }
            public string FormaDeRemuneracao { get; set; }
            public int Id { get; set; }
            public int IdContaDeReceita { get; set; }
            public int IdContrato { get; set; }
            public int IdSacado { get; set; }
            public int IdServico { get; set; }
            public decimal ValorTotal { get; set; }
            /// <summary>
            /// Null means no first-invoice date was given; DiaDeVencimento is kept separately and
            /// is not derived from it.
            /// </summary>
            public System.DateTime? VencimentoPrimeiraFatura { get; set; }
        }
    }
}
