/*
 * Reads the accounting exports of one company and maps them into DTOs, taking the company's
 * corporate name from a join with the company table. The two private query properties build
 * deferred queries. The public methods add a company filter to them: one loads the full list and
 * normalizes it, the other picks the latest export by realization date.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader {
    public class ExportacaoContabilReader : BasicReader {
        public ExportacoesContabeisDTO ListaExportacoes(int idEmpresa) {
            var lista = new ExportacoesContabeisDTO();

            // The filter is applied after the projection, so it runs on the DTO's IdEmpresa.
            // ToList runs the query, and the items come oldest first because of the orderby in
            // QueryItens.
            lista.Itens = QueryItens.Where(e => e.IdEmpresa == idEmpresa).ToList();
            lista.Normaliza();

            return lista;
        }

        public ExportacaoContabilDTO ConsultaUltimaExportacao(int idEmpresa) {
            // The descending sort puts the latest export first. FirstOrDefault returns the default
            // value when the company has no exports.
            return QueryExportacoes.Where(e => e.IdEmpresa == idEmpresa).OrderByDescending(e => e.DataDeRealizacao).FirstOrDefault();
        }

        /// <summary>
        /// Because this is an inner join, an export with no matching company row is left out.
        /// </summary>
        private IQueryable<ExportacoesContabeisDTO.Item> QueryItens => (
            from exportacao in Db.GetTable<ExportacaoContabilEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on exportacao.IdEmpresa equals empresa.Id
            orderby exportacao.DataDeRealizacao
            select new ExportacoesContabeisDTO.Item() {
                DataDeRealizacao = exportacao.DataDeRealizacao,
                Id = exportacao.Id,
                IdEmpresa = exportacao.IdEmpresa,
                NomeDaEmpresa = empresa.RazaoSocial,
                NomeDoSistemaDeContabilidade = exportacao.SistemaDeContabilidade,
                NumeroDeLancamentos = exportacao.NumeroDeLancamentos,
                Periodo = new BasicPeriodoDTO() {
                    DataInicial = exportacao.DataInicial,
                    DataFinal = exportacao.DataFinal
                },
                ValorTotal = exportacao.ValorTotal
            }
        );

        private IQueryable<ExportacaoContabilDTO> QueryExportacoes => (
            from exportacao in Db.GetTable<ExportacaoContabilEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on exportacao.IdEmpresa equals empresa.Id
            orderby exportacao.DataDeRealizacao
             select new ExportacaoContabilDTO() {
                 Id = exportacao.Id,
                 IdEmpresa = exportacao.IdEmpresa,
                 NomeDaEmpresa = empresa.RazaoSocial,
                 DataDeRealizacao = exportacao.DataDeRealizacao,
                 DataInicial = exportacao.DataInicial,
                 DataFinal = exportacao.DataFinal,
                 SistemaDeContabilidade = exportacao.SistemaDeContabilidade,
                 NumeroDeLancamentos = exportacao.NumeroDeLancamentos,
                 ValorTotal = exportacao.ValorTotal
             }
        );
    }
}
