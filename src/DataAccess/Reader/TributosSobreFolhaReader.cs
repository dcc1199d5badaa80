/*
 * Reads payroll tax records (tributos joined to their company), limited to the company ids that
 * repositorio reports as permitted. QueryTributos is a reusable query that has not run yet. The
 * ListaTributos overloads narrow it by company, year and month and then run it with ToList.
 * ListaArvore builds a company → year tree from the same join. Each public method first fetches
 * the permitted ids and filters on them, so a company outside that set gets empty results rather
 * than an error.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class TributosSobreFolhaReader : Repository.RepositoryBase
    {
        /// <summary>
        /// Nothing runs until a caller enumerates the query, so callers can add where and orderby
        /// clauses first. The inner join drops any tributo whose IdEmpresa has no company row, and
        /// no company columns are projected.
        /// </summary>
        public IQueryable<DataTransfer.DTO.TributosSobreFolhaDTO.Tributo> QueryTributos
        {
            get
            {
                return from tributo in Db.GetTable<DataAccess.Entity.TributoSobreFolhaEntity>()
                       join empresa in Db.GetTable<DataAccess.Entity.EmpresaEntity>()
                       on tributo.IdEmpresa equals empresa.Id
                       select new DataTransfer.DTO.TributosSobreFolhaDTO.Tributo
                       {
                           AnoDeCompetencia = tributo.AnoDeCompetencia,
                           DataDeLancamento = tributo.DataDeLancamento,
                           DataDeVencimento = tributo.DataDeVencimento,
                           IdEmpresa = tributo.IdEmpresa,
                           Id = tributo.Id,
                           MesDeCompetencia = tributo.MesDeCompetencia,
                           Valor = tributo.Valor
                       };
            }
        }

        /// <summary>
        /// Created together with the reader, so each reader instance has its own Repositorio. It is
        /// used here only for the permitted-company id list.
        /// </summary>
        private readonly Domain.interfaces.IRepositorio repositorio = new Context.Repositorio();

        public DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO ListaArvore()
        { 

            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Grouping by name, id, year and month leaves one row per distinct company month that
            // has tributos. Sorting by name then id keeps each company's rows together, with years
            // ascending, and the loop below depends on that.
            var q = from tributo in Db.GetTable<DataAccess.Entity.TributoSobreFolhaEntity>()
                    join empresa in Db.GetTable<DataAccess.Entity.EmpresaEntity>()
                    on tributo.IdEmpresa equals empresa.Id
                    where idsEmpresas.Contains(empresa.Id)
                    group tributo
                    by new
                    {
                        empresa.Nome,
                        tributo.IdEmpresa,
                        tributo.AnoDeCompetencia,
                        tributo.MesDeCompetencia
                    }
                    into grupo
                    orderby grupo.Key.Nome, grupo.Key.IdEmpresa, grupo.Key.AnoDeCompetencia, grupo.Key.MesDeCompetencia
                    select new
                    {
                        grupo.Key.Nome,
                        grupo.Key.IdEmpresa,
                        Ano = grupo.Key.AnoDeCompetencia,
                        Mes = grupo.Key.MesDeCompetencia
                    };

            // The keys are already distinct, so each lookup group holds a single row, and the loop
            // reads only the keys.
            var qq = q.ToLookup(i => new { i.Nome, i.IdEmpresa, i.Ano, i.Mes });

            var arvore = new DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO 
            { 
                Empresas = new List<DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO.NodeEmpresa>() 
            };

            // These hold the last nodes created. Each row is compared only with them, so rows that
            // are not sorted would produce duplicate company or year nodes.
            DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO.NodeEmpresa nodeEmpresa = null;
            DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO.NodeAno nodeAno = null;
                        
            foreach (var grupo in qq)
            {
                // Example: rows (A,2020,1), (A,2020,2), (A,2021,3), (B,2021,1) give A with years
                // 2020 and 2021, and B with 2021. Months are not kept in the tree.
                if (nodeEmpresa == null || nodeEmpresa.IdEmpresa != grupo.Key.IdEmpresa)
                {
                    nodeEmpresa = new DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO.NodeEmpresa
                    {
                        NomeDaEmpresa = grupo.Key.Nome,
                        IdEmpresa = grupo.Key.IdEmpresa,
                        Anos = new List<DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO.NodeAno>()
                    };
                    arvore.Empresas.Add(nodeEmpresa);

                    // Reset so that a new company gets its own year node even when its first year
                    // equals the previous company's last year, as 2021 does in the example above.
                    nodeAno = null;
                }

                if (nodeAno == null || nodeAno.Ano != grupo.Key.Ano)
                {
                    nodeAno = new DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO.NodeAno 
                    { 
                        Ano = grupo.Key.Ano 
                    };
                    nodeEmpresa.Anos.Add(nodeAno);
                }
            }

            // With no permitted companies or no matching tributos, Empresas is an empty list, not
            // null.
            return arvore;
        }

        public DataTransfer.DTO.TributosSobreFolhaDTO ListaTributos(int idEmpresa)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Because of the Contains check, an idEmpresa outside the permitted list returns an
            // empty Tributos list. Id is the last sort key, so tributos with equal due dates still
            // come back in a fixed order.
            var novaLista = from tributo in QueryTributos
                            where tributo.IdEmpresa == idEmpresa && idsEmpresas.Contains(tributo.IdEmpresa)
                            orderby tributo.AnoDeCompetencia, tributo.MesDeCompetencia, tributo.DataDeVencimento, tributo.Id
                            select tributo;

            return new DataTransfer.DTO.TributosSobreFolhaDTO
            {
                Tributos = novaLista.ToList()
            };
        }

        public DataTransfer.DTO.TributosSobreFolhaDTO ListaTributos(int idEmpresa, int anoDeCompetencia)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Same as the one-argument overload, narrowed to a single competence year.
            var novaLista = from tributo in QueryTributos
                            where tributo.IdEmpresa == idEmpresa && idsEmpresas.Contains(tributo.IdEmpresa) && tributo.AnoDeCompetencia == anoDeCompetencia
                            orderby tributo.AnoDeCompetencia, tributo.MesDeCompetencia, tributo.DataDeVencimento, tributo.Id
                            select tributo;                             

            return new DataTransfer.DTO.TributosSobreFolhaDTO
            {
                Tributos = novaLista.ToList()
            };
        }

        public DataTransfer.DTO.TributosSobreFolhaDTO ListaTributos(int idEmpresa, int anoDeCompetencia, int mesDeCompetencia)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Narrowed further to one competence month. Year and month are then constant, so the
            // order comes from due date and then Id.
            var novaLista = from tributo in QueryTributos
                            where tributo.IdEmpresa == idEmpresa && idsEmpresas.Contains(tributo.IdEmpresa) && tributo.AnoDeCompetencia == anoDeCompetencia && tributo.MesDeCompetencia == mesDeCompetencia
                            orderby tributo.AnoDeCompetencia, tributo.MesDeCompetencia, tributo.DataDeVencimento, tributo.Id
                            select tributo;

            return new DataTransfer.DTO.TributosSobreFolhaDTO
            {
                Tributos = novaLista.ToList()
            };
        }
    }
}
