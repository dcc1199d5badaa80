/*
 * Holds a production run with its raw materials (MateriaPrimaBO) as plain values.
 * AdicionaMateriasPrimas appends to the list, recreating it when it was set to null. Unlike
 * BeneficiamentoBO, there is no key hand-off, so a new Id does not reach any material's
 * IdFabricacao.
 */
namespace Domain.Estoques
{
    public class FabricacaoBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Estoques.FabricacaoBO.MateriaPrimaBO> MateriasPrimas { get; set; } = new System.Collections.Generic.List<Domain.Estoques.FabricacaoBO.MateriaPrimaBO>();
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdLocalDeArmazenagemDoProduto { get; set; }
        public int IdProduto { get; set; }
        public string NumeroDoLoteDoProduto { get; set; }
        public string NumeroProducao { get; set; }
        /// <summary>
        /// Stored as given; not derived from the raw-material quantities.
        /// </summary>
        public decimal QuantidadeDeProduto { get; set; }
        public byte[] TimeStamp { get; set; }

        public class MateriaPrimaBO : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdFabricacao { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
        }
    
        /// <summary>
        /// List.AddRange throws when itens is null; materials are kept in the order given.
        /// </summary>
        public void AdicionaMateriasPrimas(System.Collections.Generic.IEnumerable<Domain.Estoques.FabricacaoBO.MateriaPrimaBO> itens)
        {
            (MateriasPrimas ?? (MateriasPrimas = new System.Collections.Generic.List<Domain.Estoques.FabricacaoBO.MateriaPrimaBO>())).AddRange(itens);
        }
    }
}
