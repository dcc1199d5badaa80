/*
 * Maps rows of view_geracaoDeCaixa for read-only LINQ to SQL queries; each row is a movement on a
 * company's current account, with a date, a nature, an accounting group id and name, and a value.
 * Unlike ApropriacaoDoBudgetDBView, IdContaCorrente here is a non-nullable int, so every row must
 * name a current account or reading it throws.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_geracaoDeCaixa")]
    public class GeracaoDeCaixaDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdContaCorrente { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdMovimento { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public System.DateTime Data { get; set; } // Quando o momento do evento do registro

        /// <summary>
        /// Natureza is free text here; the view, not this type, decides which values a row may
        /// hold.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Natureza { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdGrupoContabil { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string NomeDoGrupoContabil { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal Valor { get; set; }
    }
}
