/*
 * Maps rows of view_cargaDeContratoExpedida for read-only LINQ to SQL queries, pairing a contract
 * id with a document type, document id and quantity. With no primary key declared, LINQ to SQL
 * will not insert, update or delete through it.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_cargaDeContratoExpedida")]
    public class CargaDeContratoExpedidaDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdContrato { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string TipoDeDocumento { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdDocumento { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public decimal Quantidade { get; set; }
    }
}
