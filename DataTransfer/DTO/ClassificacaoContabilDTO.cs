/*
 * The accounting classification of a company's document, split into items. Each item carries an
 * account, cost centre, business unit, rural property, customer/supplier and value. Clona builds
 * new item objects, so editing the copy's items leaves the original as it was; a null Itens stays
 * null in the copy.
 */
namespace DataTransfer.DTO
{
    public class ClassificacaoContabilDTO
    {
        public int IdEmpresa { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ClassificacaoContabilDTO.Item> Itens { get; set; }

        /// <summary>A copy of the classification with copies of its items (editing one leaves the other as it was).</summary>
        public ClassificacaoContabilDTO Clona() => new ClassificacaoContabilDTO
        {
            IdEmpresa = IdEmpresa,
            Itens = Itens == null ? null : Itens.ConvertAll(i => new Item { IdContaContabil = i.IdContaContabil, IdCentroDeCustos = i.IdCentroDeCustos, IdUnidadeDeNegocio = i.IdUnidadeDeNegocio, IdImovelRural = i.IdImovelRural, IdClienteFornecedor = i.IdClienteFornecedor, Valor = i.Valor })
        };

        /// <summary>
        /// One classification line; every dimension is nullable, so a line can be left
        /// unclassified.
        /// </summary>
        public class Item
        {
            /// <summary>
            /// Null means no account chosen yet.
            /// </summary>
            public int? IdContaContabil { get; set; }
            public int? IdCentroDeCustos { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public int? IdImovelRural { get; set; }
            public int? IdClienteFornecedor { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
