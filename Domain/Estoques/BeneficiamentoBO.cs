/*
 * Holds a processing run together with its products. When the run's Id changes, the constructor's
 * handler sets each ProdutoBO's IdBeneficiamento, and each product then announces the change
 * through Notifica.
 */
namespace Domain.Estoques
{
    public class BeneficiamentoBO : BasicBO
    {
        public System.Collections.Generic.List<ProdutoBO> Produtos { get; set; } = new System.Collections.Generic.List<ProdutoBO>();
        /// <summary>
        /// No null check, so it throws if Produtos was set to null; products added after Id is set
        /// keep their old IdBeneficiamento.
        /// </summary>
        public void AdicionaProdutos(System.Collections.Generic.IEnumerable<ProdutoBO> itens) => Produtos.AddRange(itens);
        /// <summary>
        /// For example, when Id is set to 7, every product in Produtos at that moment gets
        /// IdBeneficiamento 7.
        /// </summary>
        public BeneficiamentoBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Produtos.ForEach(i => i.IdBeneficiamento = Id); } };
        }
        public System.DateTime Data { get; set; }
        public int IdLocalDeArmazenagemDaMateriaPrima { get; set; }
        public int IdMateriaPrima { get; set; }
        public string NumeroDoLoteDeMateriaPrima { get; set; }
        public decimal QuantidadeDeMateriaPrima { get; set; }

        public class ProdutoBO : BasicBO
        {
            private int idBeneficiamento;
            /// <summary>
            /// Notifies on every set, even when the value does not change.
            /// </summary>
            public int IdBeneficiamento { get => idBeneficiamento; set { idBeneficiamento = value; Notifica("IdBeneficiamento"); } }
            public int IdItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal Quantidade { get; set; }
            public decimal QuantidadeEmUnidadesBasicas { get; set; }
            public decimal Rendimento { get; set; }
        }
    }
}
