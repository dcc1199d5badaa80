/*
 * Looks up service invoice exports by Id or by company. Both queries go through join, which sets
 * each export's NomeDaEmpresa from the matching Empresa row before returning a materialized list,
 * so callers always get the company name filled in.
 */
using Domain.entity;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Context;
using System.Data.Linq;
using DataTransfer.Proxy;

namespace DataAccess.DAO {
    public class ExportacaoDeNotasFiscaisDeServicosDAO : DAO<ExportacaoDeNotasFiscaisDeServicos> {

        public ExportacaoDeNotasFiscaisDeServicos Consulta(int id)
        {

            var exportacoes = from exportacao in db.GetTable<ExportacaoDeNotasFiscaisDeServicos>()
                         where exportacao.Id == id
                         select exportacao;

            // Null when no export has this Id, or when its company row is missing from the join.
            return this.join(exportacoes).FirstOrDefault();
        }

        public List<ExportacaoDeNotasFiscaisDeServicos> Lista(int idEmpresa)
        {

            var exportacoes = from exportacao in db.GetTable<ExportacaoDeNotasFiscaisDeServicos>()
                              where exportacao.IdEmpresa == idEmpresa 
                              select exportacao;

            return this.join(exportacoes);
        }

        private List<ExportacaoDeNotasFiscaisDeServicos> join(IQueryable<ExportacaoDeNotasFiscaisDeServicos> exportacoes)
        {

            // This is an inner join, so an export whose IdEmpresa has no Empresa row is left out
            // of both Lista and Consulta.
            var rows = from exportacao in exportacoes
                       join empresa in db.Empresas on exportacao.IdEmpresa equals empresa.Id
                       select new { exportacao, empresa };

            List<ExportacaoDeNotasFiscaisDeServicos> exportacoesLista = new List<ExportacaoDeNotasFiscaisDeServicos>();

            // Iterating executes the query; each export gets its company's name and is collected
            // in the order the query returns it.
            foreach (var row in rows)
            {
                row.exportacao.NomeDaEmpresa = row.empresa.Nome;
                exportacoesLista.Add(row.exportacao);
            }

            return exportacoesLista;
        }


    }
}
