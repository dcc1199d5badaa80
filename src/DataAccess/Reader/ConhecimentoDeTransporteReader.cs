/*
 * Fetches a conhecimento DTO, either by Id or by origin and origin Id. It then attaches an
 * accounting classification built from the matching accounting entry. Both overloads return null
 * when nothing matches.
 */
#region

using System.Linq;
using Constants;
using DataTransfer.DTO;
using DataTransfer.Factory;

#endregion

namespace DataAccess.Reader
{
    public partial class ConhecimentoDeTransporteReader : BasicReader
    {
        public ConhecimentoDeTransporteDTO ConsultaConhecimento(int idConhecimento)
        {
            var ct = QueryConhecimentos.FirstOrDefault(a => a.Id == idConhecimento);

            if (ct == null)
                return null;

            // The entry is stored under an accounting origin derived from the freight origin and
            // under the conhecimento's own Id, so the origin is mapped first.
            var origemLancamento = Constants.Constants.OrigensDeFretes.OrigemDeLancamentoContabil(ct.Origem);

            var lancamento = new LancamentoContabilReader().Consulta(origemLancamento, idConhecimento);

            // Only partidas with a debit value feed the classification. With no entry, the factory
            // builds one from the company alone.
            ct.ClassificacaoContabil = lancamento == null
                ? new ClassificacaoContabilFactory().Cria(ct.IdEmpresa)
                : new ClassificacaoContabilFactory().Cria(ct.IdEmpresa, lancamento.Partidas.Where(p => p.ValorDebito.HasValue));

            return ct;
        }

        public ConhecimentoDeTransporteDTO ConsultaConhecimento(string origem, int idOrigem)
        {
            var ct = QueryConhecimentos.FirstOrDefault(a => a.Origem == origem && a.IdOrigem == idOrigem);

            if (ct == null)
                return null;

            var origemLancamento = Constants.Constants.OrigensDeFretes.OrigemDeLancamentoContabil(ct.Origem);

            // Uses ct.Id, not idOrigem, because the entry is keyed by the conhecimento's Id.
            var lancamento = new LancamentoContabilReader().Consulta(origemLancamento, ct.Id);

            ct.ClassificacaoContabil = lancamento == null
                ? new ClassificacaoContabilFactory().Cria(ct.IdEmpresa)
                : new ClassificacaoContabilFactory().Cria(ct.IdEmpresa, lancamento.Partidas.Where(p => p.ValorDebito.HasValue));

            return ct;
        }
    }
}
