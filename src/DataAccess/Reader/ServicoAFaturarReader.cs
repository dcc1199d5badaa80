/*
 * Lists services still to be invoiced, read from a database view and limited to the companies the
 * current user is permitted to see. Both Lista overloads fetch the permitted company ids first and
 * filter the shared query with them. They return the rows sorted by company name, client name,
 * issue date, origin and document number. The second overload also filters by client.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.interfaces;
using DataAccess.Context;


namespace DataAccess.Reader
{
    public class ServicoAFaturarReader : BasicReader
    {
        readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Builds a fresh, unexecuted query on each read; nothing runs until a caller materialises
        /// it.
        /// </summary>
        public IQueryable<ServicoAFaturarDTO> QueryServicosAFaturar
        {
            get
            {
                // The inner join with the company table keeps only view rows whose IdEmpresa
                // matches an existing company; no company column is used, since NomeDaEmpresa
                // comes from the view itself.
                return from servico in this.Db.GetTable<ServicoAFaturarDBView>()
                       join empresa in this.Db.GetTable<EmpresaEntity>()
                       on servico.IdEmpresa equals empresa.Id
                       select new ServicoAFaturarDTO
                       {
                           DataDeEmissao   = servico.DataDeEmissao,
                           DataDeVencimento= servico.DataDeVencimento,
                           IdCliente       = servico.IdCliente,
                           IdEmpresa       = servico.IdEmpresa,
                           IdOrigem        = servico.IdOrigem,
                           NomeDaEmpresa   = servico.NomeDaEmpresa,
                           NomeDoCliente   = servico.NomeDoCliente,
                           NumeroDoDocumento = servico.NumeroDoDocumento,
                           Origem          = servico.Origem,
                           ValorAFaturar   = servico.ValorAFaturar,
                       };
            }
        }

        public List<ServicoAFaturarDTO> Lista()
        {
            // Fetched into memory first so the Contains filter below can be sent to the database
            // as a list of values.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // The five keys give a stable order: rows of one company and client are grouped,
            // oldest issue date first, and ties are broken by origin and then document number.
            var query = this.QueryServicosAFaturar
                            .Where(servico => idsEmpresas.Contains(servico.IdEmpresa))
                            .OrderBy(servico => servico.NomeDaEmpresa)
                            .ThenBy(servico  => servico.NomeDoCliente)
                            .ThenBy(servico  => servico.DataDeEmissao)
                            .ThenBy(servico  => servico.Origem)
                            .ThenBy(servico  => servico.NumeroDoDocumento);
            return query.ToList();
        }

        public List<ServicoAFaturarDTO> Lista(int idCliente)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // Same ordering as the parameterless overload, with the client condition added to the
            // permitted-company filter; a client with no pending services yields an empty list.
            var query = this.QueryServicosAFaturar
                            .Where(servico => idsEmpresas.Contains(servico.IdEmpresa) && servico.IdCliente == idCliente)
                            .OrderBy(servico => servico.NomeDaEmpresa)
                            .ThenBy(servico  => servico.NomeDoCliente)
                            .ThenBy(servico  => servico.DataDeEmissao)
                            .ThenBy(servico  => servico.Origem)
                            .ThenBy(servico  => servico.NumeroDoDocumento);
            return query.ToList();
        }
    }
}
