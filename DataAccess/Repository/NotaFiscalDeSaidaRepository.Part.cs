using DataAccess.Entity;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class NotaFiscalDeSaidaRepository
    {
        /// <summary>The faturas that bill each note: items of fatura whose origin is the note ("NF DE SAÍDA"), one row per fatura and note.</summary>
        public IQueryable<Fatura> QueryFaturas
        {
            get
            {
                // The join keys are anonymous types, so their member names and types must match on
                // both sides. Distinct merges several items of one fatura on the same note into
                // one row, and a null IdInscricaoEstadual reads 0.
                return (from nota in Db.GetTable<NotaFiscalDeSaidaEntity>()
                        join item in Db.GetTable<ItemDeFaturaEntity>() on new { TipoDeOrigem = "NF DE SAÍDA", IdOrigem = nota.Id } equals new { item.TipoDeOrigem, item.IdOrigem }
                        select new Fatura { IdFatura = item.IdFatura, IdNota = nota.Id, IdInscricaoEstadual = nota.IdInscricaoEstadual ?? 0, SituacaoNFe = nota.SituacaoNFe, DataDeEmissao = nota.DataDeEmissao }).Distinct();
            }
        }
    }
}
