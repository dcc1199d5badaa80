/*
 * Reads and saves service sheets, bucketed by company and by the month of their opening date. The
 * summary query gives one row per company and year-month. The list and lookup methods then fetch
 * the sheets of one bucket, or of given ids, and pass each query through join before returning.
 * The other members save a sheet or list the distinct professional names.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.DAO {
    public partial class FolhaDeServicosDAO : DAO<FolhaDeServicos> {
        public List<ResumoDeFolhaDeServicosDTO> ListaResumo() {
            // This is an inner join with Empresas, so a sheet whose IdEmpresa matches no company
            // is left out of the summary. Grouping on id, name, year and month gives one DTO per
            // company per month: for example, three sheets of one company opened in the same month
            // collapse into one row.
            var query = from folha in db.GetTable<FolhaDeServicos>()
                        join empresa in db.Empresas on folha.IdEmpresa equals empresa.Id
                        orderby empresa.Nome,
                                folha.DataDeAbertura.Year,
                                folha.DataDeAbertura.Month,
                                folha.IdEmpresa
                        group folha by
                            new {
                                folha.IdEmpresa,
                                empresa.Nome,
                                Year = folha.DataDeAbertura.Year,
                                Month = folha.DataDeAbertura.Month
                            } into grupo
                        select new DataTransfer.DTO.ResumoDeFolhaDeServicosDTO {
                            IdEmpresa = grupo.Key.IdEmpresa,
                            NomeDaEmpresa = grupo.Key.Nome,
                            Ano = grupo.Key.Year,
                            Mes = grupo.Key.Month
                        };
            return query.ToList();
        }

        /// <summary>
        /// Selects by calendar month, so ano and mes must match the year and month of the opening
        /// date. Id breaks ties between sheets opened at the same moment.
        /// </summary>
        public List<FolhaDeServicos> Lista(int idEmpresa, int ano, int mes) {
            var query = from folha in db.GetTable<FolhaDeServicos>()
                        where
                            folha.IdEmpresa == idEmpresa &&
                            folha.DataDeAbertura.Year == ano &&
                            folha.DataDeAbertura.Month == mes
                        orderby folha.DataDeAbertura, folha.Id
                        select folha;
            return join(query);
        }

        /// <summary>
        /// Only sheets whose Id is in the list come back. An empty list matches no rows, and ids
        /// with no sheet are simply absent from the result.
        /// </summary>
        public List<FolhaDeServicos> Lista(List<int> idsFolhasDeServicos) {
            var query = from folha in db.GetTable<FolhaDeServicos>()
                        where idsFolhasDeServicos.Contains(folha.Id)
                        select folha;
            return join(query);
        }

        public FolhaDeServicos Consulta(int idFolhaDeServicos) {
            var query = from folha in db.GetTable<FolhaDeServicos>().Cast<FolhaDeServicos>()
                        where folha.Id == idFolhaDeServicos
                        select folha;
            // FirstOrDefault yields null when no sheet has that id.
            return join(query).FirstOrDefault();
        }

        public FolhaDeServicos Salva(FolhaDeServicos nota) {
            return Save(nota);
        }

        public List<string> ListaProfissionais() {
            var query = (from folha in db.GetTable<FolhaDeServicos>() 
                         orderby folha.Profissional 
                         select  folha.Profissional).Distinct();
            return query.ToList();
        }

    }
}
