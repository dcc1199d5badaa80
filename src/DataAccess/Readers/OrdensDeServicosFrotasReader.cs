/*
 * Lists fleet service orders for a filter. Filters judged too broad are rejected first, then the
 * filter is logged and its optional predicates are composed onto QueryOrdens. After the query
 * runs, client and supplier names are looked up order by order through the repository, and the
 * result DTO is normalized. A second overload loads orders by id without those checks or lookups.
 * A separate query lists the distinct clients that appear on any order.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.Financeiro;
using Domain.interfaces;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class OrdensDeServicosFrotasReader : BasicReader
    {
        /// <summary>
        /// Used for the per-order client and supplier name lookups in the filtered ListaOrdens.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        public OrdensDeServicosFrotasDTO ListaOrdens(FiltroDeOrdensDeServicosFrotasDTO filtro)
        {
            // Throws when orders with pendings are excluded, the entry period exceeds 60 days, and
            // there is no client, supplier or OS number filter; for example, a 90-day period with
            // only those flags off is rejected, while exactly 60 days passes.
            if (!filtro.IsConsiderarOrdensComPendencias
                && !filtro.IsFiltrarClientes && filtro.NumeroDeDiasDoPeriodoDeEntrada > 60
                && !filtro.IsFiltrarFornecedores && !filtro.IsFiltrarNumeroDaOS)
                throw new Exception("Filtragem muito ampla. Por favor, adicione novos filtros!");

            // An OS number cannot be used as the only narrowing filter; it must come with a client
            // or supplier filter.
            if (filtro.IsFiltrarNumeroDaOS && filtro.NumeroDaOS > 0 && !filtro.IsFiltrarClientes && !filtro.IsFiltrarFornecedores)
                throw new Exception("Ao filtrar por número de OS, informe adicionalmente o cliente ou o fornecedor!");

            var log = new System.Text.StringBuilder();
            log.Append($"ListaOrdensDeServicosFrotas on database {Db.Connection.Database} user {Db.IdUsuario} ");
            log.Append($"IsConsiderarOrdensComPendencias: {filtro.IsConsiderarOrdensComPendencias} ");
            log.Append($"IsConsiderarOrdensSemPendencias: {filtro.IsConsiderarOrdensSemPendencias} ");
            if (filtro.IsFiltrarClientes)
                log.Append($"Clientes: {filtro.IdsClientes.ToSeparatedString(",")} ");
            if (filtro.IsFiltrarFornecedores)
                log.Append($"Fornecedores: {filtro.IdsFornecedores.ToSeparatedString(",")} ");
            if (filtro.IsFiltrarDataDeEntrada && filtro.PeriodoDeEntrada.ConsiderarDataInicial)
                log.Append($"Data inicial: {filtro.PeriodoDeEntrada.DataInicial:dd/MM/yyyy} ");
            if (filtro.IsFiltrarDataDeEntrada && filtro.PeriodoDeEntrada.ConsiderarDataFinal)
                log.Append($"Data final: {filtro.PeriodoDeEntrada.DataFinal:dd/MM/yyyy} ");
            if (filtro.IsFiltrarNumeroDaOS && filtro.NumeroDaOS > 0)
                log.Append($"OS: {filtro.NumeroDaOS} ");
            LoggerWriter.Write(log.ToString());

            var lancamentosPaginados = new OrdensDeServicosFrotasDTO();
            var queryOrdens = QueryOrdens;
            if (filtro.IsFiltrarPendencias)
            {
                // Excluding orders with pendings keeps only NumeroDePendencias == 0, and excluding
                // orders without pendings keeps only values greater than 0.
                if (!filtro.IsConsiderarOrdensComPendencias)
                    queryOrdens = QueryOrdens.Where(o => o.NumeroDePendencias == 0);
                if (!filtro.IsConsiderarOrdensSemPendencias)
                    queryOrdens = QueryOrdens.Where(o => o.NumeroDePendencias > 0);
            }

            // An empty id list leaves the query unfiltered, even when client filtering is on.
            if (filtro.IsFiltrarClientes && filtro.IdsClientes.Any())
                queryOrdens = queryOrdens.Where(o => filtro.IdsClientes.Contains(o.IdCliente));

            // Orders with no supplier are dropped whenever the supplier filter applies.
            if (filtro.IsFiltrarFornecedores && filtro.IdsFornecedores.Any())
                queryOrdens = queryOrdens.Where(o => o.IdFornecedor != null && filtro.IdsFornecedores.Contains(o.IdFornecedor.Value));

            if (filtro.IsFiltrarDataDeEntrada && filtro.PeriodoDeEntrada.ConsiderarDataInicial)
            {
                // Date drops the time part, so the whole first day is included.
                var dataInicial = filtro.PeriodoDeEntrada.DataInicial.Date;
                queryOrdens = queryOrdens.Where(o => o.DataDaEntrada >= dataInicial);
            }

            if (filtro.IsFiltrarDataDeEntrada && filtro.PeriodoDeEntrada.ConsiderarDataFinal)
            {
                // The end is moved to 23:59:59 of the final day, so a final date given at noon
                // still includes entries made that evening.
                var dataFinal = filtro.PeriodoDeEntrada.DataFinal.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                queryOrdens = queryOrdens.Where(o => o.DataDaEntrada <= dataFinal);
            }
                
            if(filtro.IsFiltrarNumeroDaOS && filtro.NumeroDaOS>0)
                queryOrdens = queryOrdens.Where(o => o.NumeroDaOS==filtro.NumeroDaOS);

            // The query executes here. The loop below then makes two repository lookups for each
            // order.
            lancamentosPaginados.Ordens = queryOrdens.ToList();
            foreach (var ordem in lancamentosPaginados.Ordens)
            {
                var cliente = repositorio.ClientesFornecedores.Consulta(ordem.IdCliente);
                // A missing supplier id is passed as 0. The null-conditional reads leave the name
                // and CNPJ fields null whenever a lookup returns null.
                var fornecedor = repositorio.ClientesFornecedores.Consulta(ordem.IdFornecedor ?? 0);

                ordem.NomeFantasiaDoCliente = cliente?.NomeFantasia;
                ordem.NomeDoFornecedor = fornecedor?.Nome;
                ordem.NomeFantasiaDoFornecedor = fornecedor?.NomeFantasia;
                ordem.CnpjDoFornecedor = fornecedor?.Cnpj;
            }

            lancamentosPaginados.Normaliza();
            return lancamentosPaginados;
        }

        public OrdensDeServicosFrotasDTO ListaOrdens(List<Int32> idsOrdens)
        {
            var lancamentosPaginados = new OrdensDeServicosFrotasDTO();
            // No breadth checks, logging or name lookups happen here; only the id match and
            // normalization.
            var query = QueryOrdens.Where(o => idsOrdens.Contains(o.IdOrdemDeServico));
            lancamentosPaginados.Ordens = query.ToList();
            lancamentosPaginados.Normaliza();
            return lancamentosPaginados;
        }

        /// <summary>
        /// Retorna os ids e nomes fantasia dos clientes relacionados a ordens de serviços da DORNEVO, independentemente da situação (aberta, fechada,reaberta, etc)
        /// </summary>
        public List<Constants.VO.GenericoVO> ListaClientesRelacionadosAOrdensDeServicosDORNEVO()
        {
            var clientesIdentificadosNasOrdensDeServicosDORNEVO = from ordem in Db.GetTable<OrdemDeServicoFrotasDBView>()
                                                            join cliente in Db.GetTable<ClienteFornecedorEntity>() on ordem.IdCliente equals cliente.Id
                                                            select new Constants.VO.GenericoVO
                                                            {
                                                                Id = ordem.IdCliente,
                                                                Nome = cliente.NomeFantasia
                                                            };

            // Distinct removes repeated id and name pairs, so a client that appears on many orders
            // is listed once, sorted by name.
            return clientesIdentificadosNasOrdensDeServicosDORNEVO.Distinct().OrderBy(o => o.Nome).ToList();
        }
    }
}
