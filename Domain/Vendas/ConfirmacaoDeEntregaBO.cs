/*
 * Models a delivery confirmation as a tree. The confirmation holds Itens and Volumes, and each
 * Item holds contract apportionments and classification entries. Keys flow down the tree through
 * change handlers. When a node's change named "Id" is announced, the handler its constructor
 * registered writes that key into the foreign-key property of each child then in its lists. Those
 * setters call Notifica with their own property name. Children must therefore be in the lists
 * before their parent receives its key, because any child added later keeps whatever foreign key
 * it had.
 */
namespace Domain.Vendas
{
    public class ConfirmacaoDeEntregaBO : BasicBO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();
        /// <summary>
        /// AddRange appends without checking for duplicates, and a null argument throws
        /// ArgumentNullException. If Itens was set to null, this call throws
        /// NullReferenceException, because it does not recreate the list as FaturaBO's Adiciona
        /// methods do.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Item> itens) => Itens.AddRange(itens);
        public System.Collections.Generic.List<Volume> Volumes { get; set; } = new System.Collections.Generic.List<Volume>();
        public void AdicionaVolumes(System.Collections.Generic.IEnumerable<Volume> itens) => Volumes.AddRange(itens);
        /// <summary>
        /// Example: when the confirmation's Id becomes 42, every Item and Volume already listed
        /// gets IdConfirmacao 42, with Volumes set after Itens.
        /// </summary>
        public ConfirmacaoDeEntregaBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Itens.ForEach(i => i.IdConfirmacao = Id); Volumes.ForEach(i => i.IdConfirmacao = Id); } };
        }
        public System.DateTime DataDaEntrega { get; set; }
        public string NumeroNFEntrada { get; set; }
        public string NumeroRomaneioEntrada { get; set; }
        public string NumeroTicketEntrada { get; set; }
        public int IdNota { get; set; }

        public class ApropriacaoPorContrato : BasicBO
        {
            public int IdContrato { get; set; }
            private int idItemDeConfirmacaoDeEntrega;
            /// <summary>
            /// The setter calls Notifica on every assignment, even when the value is unchanged,
            /// unlike the entity setters that compare first.
            /// </summary>
            public int IdItemDeConfirmacaoDeEntrega { get => idItemDeConfirmacaoDeEntrega; set { idItemDeConfirmacaoDeEntrega = value; Notifica("IdItemDeConfirmacaoDeEntrega"); } }
            public decimal Percentagem { get; set; }
            public decimal Quantidade { get; set; }
        }

        public class Item : BasicBO
        {
            public System.Collections.Generic.List<ApropriacaoPorContrato> ApropriacoesAContratos { get; set; } = new System.Collections.Generic.List<ApropriacaoPorContrato>();
            public void AdicionaApropriacoes(System.Collections.Generic.IEnumerable<ApropriacaoPorContrato> itens) => ApropriacoesAContratos.AddRange(itens);
            public System.Collections.Generic.List<ItemDeClassificacao> ItensDeClassificacao { get; set; } = new System.Collections.Generic.List<ItemDeClassificacao>();
            /// <summary>
            /// This is the second level of the chain. When this Item's own Id is announced, say as
            /// 7, each listed ApropriacaoPorContrato and ItemDeClassificacao gets
            /// IdItemDeConfirmacaoDeEntrega 7. An announcement named "IdConfirmacao" does not match
            /// the handler's check.
            /// </summary>
            public Item()
            {
                // the key given on insert goes to the items, whose entities take it through BOChanged
                PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { ApropriacoesAContratos.ForEach(i => i.IdItemDeConfirmacaoDeEntrega = Id); ItensDeClassificacao.ForEach(i => i.IdItemDeConfirmacaoDeEntrega = Id); } };
            }
            private int idConfirmacao;
            public int IdConfirmacao { get => idConfirmacao; set { idConfirmacao = value; Notifica("IdConfirmacao"); } }
            public int IdItemDeNota { get; set; }
            public int IdNota { get; set; }
            public int? IdTabelaDeClassificacao { get; set; }
            public decimal PesoBruto { get; set; }
            public decimal PesoLiquido { get; set; }
            /// <summary>
            /// Quantidade, ValorUnitario and ValorTotal are independent nullable values, and
            /// nothing here multiplies them or checks them against each other.
            /// </summary>
            public decimal? Quantidade { get; set; }
            public int? QuantidadeBaseClassificacao { get; set; }
            public decimal Tara { get; set; }
            public decimal? ValorTotal { get; set; }
            public decimal? ValorUnitario { get; set; }
        }

        public class ItemDeClassificacao : BasicBO
        {
            private int idItemDeConfirmacaoDeEntrega;
            public int IdItemDeConfirmacaoDeEntrega { get => idItemDeConfirmacaoDeEntrega; set { idItemDeConfirmacaoDeEntrega = value; Notifica("IdItemDeConfirmacaoDeEntrega"); } }
            public int IdVariavel { get; set; }
            public bool IsDescontoFixado { get; set; }
            public decimal Leitura { get; set; }
            public decimal PercentagemDesconto { get; set; }
            public int QuantidadeBase { get; set; }
            public int QuantidadeDesconto { get; set; }
        }

        public class Volume : BasicBO
        {
            private int idConfirmacao;
            public int IdConfirmacao { get => idConfirmacao; set { idConfirmacao = value; Notifica("IdConfirmacao"); } }
            public int IdNota { get; set; }
            public int IdVolumeDeNota { get; set; }
            public decimal? PesoBruto { get; set; }
            public decimal? PesoLiquido { get; set; }
            public int? Quantidade { get; set; }
        }
    }
}
