/*
 * Holds a debit note that a company issues to a client. It has an optional reference period, cost
 * centre and business unit, a discount, and items each tied to a source record and optionally to a
 * supplier. Cliente is looked up through a repository on each read and is skipped when serializing
 * to JSON.
 */
namespace Domain
{
    public class NotaDeDebitoBO : Domain.BasicBO
    {
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime? DataDeReferenciaFinal { get; set; }
        public System.DateTime? DataDeReferenciaInicial { get; set; }
        public int Id { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public int IdCliente { get; set; }
        /// <summary>
        /// Uses the attached Repositorio's ClientesFornecedores when both are set, and otherwise a
        /// new ClienteFornecedorRepository.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.Financeiro.ClienteFornecedorBO Cliente => (Repositorio?.ClientesFornecedores ?? new global::DataAccess.Repository.ClienteFornecedorRepository()).Consulta(IdCliente);
        public int IdContaCredito { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        /// <summary>
        /// An IEnumerable with no initial value, so it is null until it is assigned or filled by
        /// AdicionaItens.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Domain.NotaDeDebitoBO.Item> Itens { get; set; }
        public string NomeDoContato { get; set; }
        public string Observacoes { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// Not applied to the item values anywhere in this class.
        /// </summary>
        public decimal ValorDoDesconto { get; set; }

        public class Item : Domain.BasicBO
        {
            public System.DateTime DataDoDocumento { get; set; }
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int? IdFornecedor { get; set; }
            public int IdNota { get; set; }
            public int IdOrigem { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NumeroDoDocumento { get; set; }
            public string Origem { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }
    
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.NotaDeDebitoBO.Item> itens)
        {
            // Builds a new list from the current items, or from an empty array when Itens is null,
            // followed by the new items, and replaces Itens with it. Any earlier sequence is
            // enumerated once at this point. Like Concat, this throws if itens is null.
            Itens = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Concat(Itens ?? new Domain.NotaDeDebitoBO.Item[0], itens));
        }
    }
}
