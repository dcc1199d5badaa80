/*
 * Maps rows of view_despesaAReembolsar for read-only LINQ to SQL queries. Each row carries a
 * document (type, date, number, description), the client and company it belongs to, optional
 * invoice, supplier, debit-note and origin links, and separate debit and credit amounts. Columns
 * without a Name bind by property name, and no primary key is declared, so the DataContext does
 * not track these objects for changes.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_despesaAReembolsar")]
    public class DespesaAReembolsarDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Tipo { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public System.DateTime DataDoDocumento { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Descricao { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int Id { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdCliente { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        /// <summary>
        /// IdFatura, IdFornecedor, IdNotaDeDebito and IdOrigem are nullable, so a row may lack any
        /// of these links. IdCliente and IdEmpresa are not nullable and must never be NULL in the
        /// view.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdFatura { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdFornecedor { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdNotaDeDebito { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int? IdOrigem { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDoFornecedor { get; set; }
        
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NumeroDoDocumento { get; set; }
        
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Origem { get; set; }

        /// <summary>
        /// Debit and credit arrive as two non-nullable decimals, so a row with only one side set
        /// must carry 0, not NULL, on the other side, or reading it throws.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal ValorDebito { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal ValorCredito { get; set; }
    }
}
