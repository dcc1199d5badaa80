/*
 * Reads a company's IRPF export records, joined with the company table to get its corporate name.
 * Two deferred queries share the same join and ascending date order. One projects list items with
 * a period object; the other projects a flat DTO with separate start and end dates.
 * ListaExportacoes turns the first into a history list, and ConsultaUltimaExportacao takes the
 * newest row of the second.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public class ExportacaoIRPFReader: BasicReader
    {
        /// <summary>
        /// Query that provides a mapped result.
        /// </summary>
        private IQueryable<ExportacoesIRPFDTO.Item> QueryItens
        {
            get
            {
                // Each read of the property builds a new IQueryable; nothing reaches the database
                // until a caller enumerates it, for example with ToList or FirstOrDefault.
                var exportacoesTable = Db.GetTable<ExportacaoIRPFEntity>();
                var empresasTable = Db.GetTable<EmpresaEntity>();

                // This is an inner join, so an export whose IdEmpresa has no matching company row
                // is left out of the results entirely.
                var query = from exportacao in exportacoesTable
                    join empresa in empresasTable
                        on exportacao.IdEmpresa equals empresa.Id
                    orderby exportacao.DataDeRealizacao
                    select new ExportacoesIRPFDTO.Item
                    {
                        DataDeRealizacao = exportacao.DataDeRealizacao,
                        Id = exportacao.Id,
                        IdEmpresa = exportacao.IdEmpresa,
                        NomeDaEmpresa = empresa.RazaoSocial,
                        NomeDoSistemaDeContabilidade = exportacao.SistemaDeContabilidade,
                        NumeroDeLancamentos = exportacao.NumeroDeLancamentos,
                        Periodo = new PeriodoDTO() { DataInicial = exportacao.DataInicial, DataFinal = exportacao.DataFinal },
                        ValorTotal = exportacao.ValorTotal
                    };

                return query;
            }
        }

        /// <summary>
        /// Query that provides a DTO object.
        /// </summary>
        private IQueryable<ExportacaoIRPFDTO> QueryExportacoes
        {
            get
            {
                var exportacoesTable = Db.GetTable<ExportacaoIRPFEntity>();
                var empresasTable = Db.GetTable<EmpresaEntity>();

                var query = from exportacao in exportacoesTable
                    join empresa in empresasTable
                        on exportacao.IdEmpresa equals empresa.Id
                    orderby exportacao.DataDeRealizacao
                    select new ExportacaoIRPFDTO
                    {
                        DataDeRealizacao = exportacao.DataDeRealizacao,
                        DataFinal = exportacao.DataFinal,
                        DataInicial = exportacao.DataInicial,
                        Id = exportacao.Id,
                        IdEmpresa = exportacao.IdEmpresa,
                        NomeDaEmpresa = empresa.RazaoSocial,
                        NumeroDeLancamentos = exportacao.NumeroDeLancamentos,
                        SistemaDeContabilidade = exportacao.SistemaDeContabilidade,
                        ValorTotal = exportacao.ValorTotal
                    };

                return query;
            }
        }

        /// <summary>
        /// Get the exportation history of an company.
        /// </summary>
        /// <returns>Exportation history.</returns>
        public ExportacoesIRPFDTO ListaExportacoes(int idEmpresa)
        {
            var result = new ExportacoesIRPFDTO();
            // The company filter is composed onto the shared query, so the list keeps the
            // ascending DataDeRealizacao order, oldest export first.
            result.Itens = QueryItens.Where(e => e.IdEmpresa == idEmpresa).ToList();

            result.Normaliza();

            return result;
        }

        /// <summary>
        /// Gets the last exportation of the company.
        /// </summary>
        /// <param name="idEmpresa">Company identifier.</param>
        /// <returns>Last exportation executed.</returns>
        public ExportacaoIRPFDTO ConsultaUltimaExportacao(int idEmpresa)
        {
            // OrderByDescending reverses the base query's ascending order, so the first row is the
            // newest export. FirstOrDefault returns the type's default when the company has none.
            // If several exports share the latest date, this query does not fix which one is
            // returned.
            return this.QueryExportacoes
                .Where(e => e.IdEmpresa == idEmpresa)
                .OrderByDescending(e => e.DataDeRealizacao)
                .FirstOrDefault();
        }
    }
}
