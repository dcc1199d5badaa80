/*
 * Builds the accounts-receivable report and a per-origin list of receivables with their remaining
 * principal. ListaContasAReceber composes deferred queries in order: period-filtered receipts
 * grouped per account, the receivable items built from them, and per-client advance balances. It
 * then adds contracts, units, departments, cost centres, bank accounts and order numbers when the
 * system parameters call for them. Each carrega method reads and writes the shared relatorio
 * field, so relatorio.Itens must be loaded before any of them runs. The small private classes are
 * the row shapes those queries project into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using Domain.entity;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class ContasAReceberReader : BasicReader
    {
        /// <summary>
        /// Source of the permitted-company list and the system parameters that decide which
        /// optional sections ListaContasAReceber loads.
        /// </summary>
        readonly Domain.interfaces.IRepositorio repositorio = new Context.Repositorio();

        /// <summary>
        /// Shared report that ListaContasAReceber fills and returns; the carrega methods change its
        /// items in place rather than returning values.
        /// </summary>
        readonly ContasAReceberDTO relatorio = new ContasAReceberDTO();

        /// <summary>
        /// Returns a deferred query, not results, so it runs only when a query built on it is
        /// enumerated. recuperaContasAReceber and recuperaNomesDasContasCorrentes both receive it.
        /// </summary>
        private IQueryable<Recebimento> recuperaRecebimentos(FiltroContasAReceberDTO filtro)
        {
            // When IsFiltrarPeriodoDeRecebimento is false, every receipt passes. Otherwise each
            // bound applies only if its Considerar flag is set, and is compared against the
            // bound's Date part. With neither flag set, no receipt is filtered out.
            var recebimentos = from recebimento in Db.GetTable<RecebimentoDeTitulo>()
                               where (!filtro.IsFiltrarPeriodoDeRecebimento || 
                               (!filtro.PeriodoDeRecebimento.ConsiderarDataInicial || recebimento.DataRecebimento >= filtro.PeriodoDeRecebimento.DataInicial.Date))
                               && (!filtro.IsFiltrarPeriodoDeRecebimento ||
                               (!filtro.PeriodoDeRecebimento.ConsiderarDataFinal || recebimento.DataRecebimento <= filtro.PeriodoDeRecebimento.DataFinal.Date))
                               group recebimento by recebimento.IdContaAReceber into grupo
                               select new Recebimento
                               {
                                   // One row per receivable account. Example: receipts with Ids 7
                                   // and 9 and principals 100 and 50 give IdRecebimento 9, the
                                   // later of the two dates, and ValorPrincipal 150.
                                   IdContaAReceber = grupo.Key,
                                   IdRecebimento = grupo.Max(r => r.Id),
                                   DataDoRecebimento = grupo.Max(r => r.DataRecebimento),
                                   ValorPrincipal = grupo.Sum(r => r.ValorPrincipal),
                                   ValorDosJuros = grupo.Sum(r => r.ValorDosJuros),
                                   ValorDaMulta = grupo.Sum(r => r.ValorDaMulta),
                                   ValorDeOutrosAcrescimos = grupo.Sum(r => r.ValorDeOutrosAcrescimos),
                                   ValorDaVariacaoCambial = grupo.Sum(r => r.ValorDaVariacaoCambial),
                                   ValorDosDescontos = grupo.Sum(r => r.ValorDosDescontos),
                                   ValorRecebido = grupo.Sum(r => r.ValorRecebido)
                               };

            return recebimentos;
        }

        private IQueryable<SaldoDeAdiantamento> recuperaAdiantamentos()
        {
            // Advances are limited to these companies, so advances held in other companies are
            // left out of every client's balance.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Sums per client across all permitted companies. Example: 200 in one company and 50
            // in another give Valor 250. Grouping makes IdCliente unique, which the ToDictionary
            // in carregaAdiantamentos needs.
            var saldoDeAdiantamentos = from saldo in Db.GetTable<SaldoDeAdiantamentosPorClienteDBView>()
                                       where idsEmpresas.Contains(saldo.IdEmpresa)
                                       group saldo by saldo.IdCliente into grupo
                                       select new SaldoDeAdiantamento
                                       {
                                           IdCliente = grupo.Key,
                                           Valor = grupo.Sum(saldo => saldo.Valor)
                                       };

            return saldoDeAdiantamentos;
        }

        private IQueryable<Pedido> recuperaPedidos(IQueryable<ContasAReceberDTO.Item> queryContasAReceber)
        {
            // Inner join, so only receivables linked to a sales order produce rows. An account can
            // appear once per order it is linked to.
            var pedidos = from contaAReceber in queryContasAReceber
                          join pedido in Db.GetTable<ContaAReceberDePedidoDeVendaDBView>()
                              on contaAReceber.Id equals pedido.IdContaAReceber
                          select new Pedido
                          {
                              IdContaAReceber = contaAReceber.Id,
                              NumeroDoPedido = pedido.NumeroDoPedido
                          };
            return pedidos;
        }

        public ContasAReceberDTO ListaContasAReceber(FiltroContasAReceberDTO filtro)
        {
            // Order matters. The receipts query feeds the items query, and the items must be in
            // relatorio.Itens before any carrega method reads them.
            var queryRecebimentos = recuperaRecebimentos(filtro);
            var queryContasAReceber = recuperaContasAReceber(queryRecebimentos, filtro);
            // Materialises the items. queryContasAReceber stays a query and is run again against
            // Db by each later recuperaX call that builds on it.
            relatorio.Itens = queryContasAReceber.ToList();
            var queryAdiantamentos = recuperaAdiantamentos();
            carregaAdiantamentos(queryAdiantamentos);
            // Contracts load only when the VERTICAL parameter equals "Serviços" exactly. Any other
            // value, including a different case or accents, skips them.
            var isVerticalDeServico = repositorio.ParametrosDeSistema.ValorDeParametro("VERTICAL") == "Serviços";
            if (isVerticalDeServico)
            {
                var queryContratos = recuperaContratos(queryContasAReceber);
                carregaContratos(queryContratos);
            }
            var isCustomizadoParaDORNEVO = repositorio.ParametrosDeSistema.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS");
            if (isCustomizadoParaDORNEVO)
            {
                // Materialised once so the unit, department and cost-centre loaders share the same
                // rows, and the query runs only once.
                var queryUnidades = recuperaUnidades(queryContasAReceber).ToList();
                carregaUnidades(queryUnidades);
                carregaDepartamentos(queryUnidades);
                carregaCentrosDeCustos(queryUnidades);
            }
            if (isCustomizadoParaDORNEVO)
            {
                var queryContasCorrentes = recuperaNomesDasContasCorrentes(queryRecebimentos);
                carregaNomesDasContasCorrentes(queryContasCorrentes);
            }
            // Order numbers are always loaded, whatever the parameters say.
            var queryPedidos = recuperaPedidos(queryContasAReceber);
            carregaNumerosDosPedidos(queryPedidos);
            // Normaliza runs only after every section has been filled in.
            relatorio.Normaliza();
            return relatorio;
        }

        /// <summary>
        /// Uses a local relatorio that hides the shared field, so this query leaves the
        /// ListaContasAReceber report untouched.
        /// </summary>
        public ContasAReceberDeOrigemIdentificadaDTO ConsultaContasAReceberDeOrigemIdentificada(String origem, int idOrigem)
        {
            var relatorio = new ContasAReceberDeOrigemIdentificadaDTO();

            // Sorting by due date, then Id, gives a fixed order for accounts that fall due on the
            // same date.
            var contasAReceber = from contaAReceber in Db.GetTable<ContaAReceber>()
                                 where contaAReceber.Origem == origem && contaAReceber.IdOrigem == idOrigem
                                 orderby contaAReceber.DataVencimento, contaAReceber.Id
                                 select new ContasAReceberDeOrigemIdentificadaDTO.Item
                                 {
                                     DataDeVencimento = contaAReceber.DataVencimento,
                                     IdContaAReceber = contaAReceber.Id,
                                     Tipo = contaAReceber.Tipo,
                                     ValorPrincipal = contaAReceber.ValorPrincipal
                                 };

            relatorio.Itens = contasAReceber.ToList();
            // A lazy projection over the list already loaded, used as the set of account Ids that
            // the receipts query matches against.
            var idsContasAReceber = relatorio.Itens.Select(c => c.IdContaAReceber);

            var recebimentos = from recebimento in Db.GetTable<RecebimentoDeTituloDBView>()
                               where idsContasAReceber.Contains(recebimento.IdContaAReceber)
                               select new { recebimento.IdContaAReceber, recebimento.ValorPrincipal };
            var recebimentosPorConta = recebimentos.ToDictionary(r => r.IdContaAReceber);
            foreach (var conta in relatorio.Itens)
            {
                var valorRecebidoDaConta = recebimentosPorConta.ContainsKey(conta.IdContaAReceber) ? recebimentosPorConta[conta.IdContaAReceber].ValorPrincipal : decimal.Zero;
                // Example: principal 1000 with received principal 400 leaves 600. An account with
                // no receipt row keeps its full 1000.
                conta.SaldoPrincipalAReceber = conta.ValorPrincipal - valorRecebidoDaConta;
            }
            return relatorio;
        }

        private void carregaAdiantamentos(IEnumerable<SaldoDeAdiantamento> queryAdiantamentos)
        {
            // Items whose client has no advance row get 0 rather than being skipped.
            var adiantamentosPorCliente = queryAdiantamentos.ToDictionary(a => a.IdCliente);
            foreach (var item in relatorio.Itens)
            {
                item.SaldoDeAdiantamentos = adiantamentosPorCliente.ContainsKey(item.IdCliente) ? adiantamentosPorCliente[item.IdCliente].Valor : 0;
            }
        }

        private void carregaContratos(IEnumerable<Contrato> queryContratos)
        {
            // A lookup because one account can have several contracts. Items with none keep
            // whatever NumerosDosContratos they already had.
            var contratosPorContaAReceber = queryContratos.ToLookup(c => c.IdContaAReceber);
            foreach (var item in relatorio.Itens)
            {
                if (contratosPorContaAReceber.Contains(item.Id) == false)
                    continue;
                // Duplicate contract numbers are removed before being passed to MyString.FromList
                // with ", " as the separator.
                var numerosDosContratos = contratosPorContaAReceber[item.Id].Select(c => c.NumeroDoContrato).Distinct().ToList();
                item.NumerosDosContratos = MyString.FromList(numerosDosContratos, ", ");
            }
        }

        private void carregaUnidades(List<Unidade> unidades)
        {
            // Rows with a null or empty unit name are dropped, so an account whose rows all lack a
            // unit gets no IdsUnidades.
            var idsUnidadesPorContaAReceber = unidades.Where(d => !String.IsNullOrEmpty(d.NomeDaUnidade)).ToLookup(c => c.IdContaAReceber);
            foreach (var item in relatorio.Itens)
            {
                if (!idsUnidadesPorContaAReceber.Contains(item.Id)) continue;
                // Each Id is the GetHashCode of the unit name. The same name in the Unidades list
                // below gets the same value, which ties an item's Ids to a named entry.
                item.IdsUnidades = idsUnidadesPorContaAReceber[item.Id].Select(d => d.NomeDaUnidade.GetHashCode()).Distinct().ToList();
            }

            // One entry per distinct non-empty unit name, across all items, for the report's unit
            // list.
            var grupos = from unidade in unidades
                         where !String.IsNullOrEmpty(unidade.NomeDaUnidade)
                         group unidade by unidade.NomeDaUnidade into grupo
                         select new ContasAReceberDTO.Unidade
                         {
                             Id = grupo.Key.GetHashCode(),
                             Nome = grupo.Key
                         };
            relatorio.Unidades = grupos.ToList();
        }

        private void carregaDepartamentos(List<Unidade> unidades)
        {
            // Same scheme as carregaUnidades, keyed on the department name. Rows with an empty
            // department name are ignored.
            var idsDepartamentosPorContaAReceber = unidades.Where(d => !String.IsNullOrEmpty(d.NomeDoDepartamento)).ToLookup(c => c.IdContaAReceber);
            foreach (var item in relatorio.Itens)
            {
                if (!idsDepartamentosPorContaAReceber.Contains(item.Id)) continue;
                item.IdsDepartamentos = idsDepartamentosPorContaAReceber[item.Id].Select(d => d.NomeDoDepartamento.GetHashCode()).Distinct().ToList();
            }

            var grupos = from unidade in unidades
                         where !String.IsNullOrEmpty(unidade.NomeDoDepartamento)
                         group unidade by unidade.NomeDoDepartamento into grupo
                         select new ContasAReceberDTO.Departamento
                         {
                             Id = grupo.Key.GetHashCode(),
                             Nome = grupo.Key
                         };
            relatorio.Departamentos = grupos.ToList();
        }

        private void carregaCentrosDeCustos(List<Unidade> unidades)
        {
            // Same scheme again for cost centres. An account's IdsCentrosDeCustos and the
            // CentrosDeCustos list both come from the name's GetHashCode.
            var idsCentrosDeCustosPorContaAReceber = unidades.Where(d => !String.IsNullOrEmpty(d.NomeDoCentroDeCustos)).ToLookup(c => c.IdContaAReceber);

            foreach (var item in relatorio.Itens)
            {
                if (!idsCentrosDeCustosPorContaAReceber.Contains(item.Id)) continue;
                item.IdsCentrosDeCustos = idsCentrosDeCustosPorContaAReceber[item.Id].Select(d => d.NomeDoCentroDeCustos.GetHashCode()).Distinct().ToList();
            }

            var grupos = from unidade in unidades
                         where !String.IsNullOrEmpty(unidade.NomeDoCentroDeCustos)
                         group unidade by unidade.NomeDoCentroDeCustos into grupo
                         select new ContasAReceberDTO.CentroDeCustos
                         {
                             Id = grupo.Key.GetHashCode(),
                             Nome = grupo.Key
                         };
            relatorio.CentrosDeCustos = grupos.ToList();
        }

        private void carregaNomesDasContasCorrentes(IEnumerable<ContaCorrente> queryContasCorrentes)
        {
            // Sets both the account Id and its name on each matching item. Items with no entry are
            // left unchanged.
            var contasCorrentesPorContaAReceber = queryContasCorrentes.ToDictionary(c => c.IdContaAReceber);
            foreach (var item in relatorio.Itens)
            {
                if (!contasCorrentesPorContaAReceber.ContainsKey(item.Id))
                    continue;
                var contaCorrente = contasCorrentesPorContaAReceber[item.Id];
                item.IdContaCorrente = contaCorrente.IdContaCorrente;
                item.NomeDaContaCorrente = contaCorrente.Nome;
            }
        }

        private void carregaNumerosDosPedidos(IEnumerable<Pedido> queryPedidos)
        {
            var pedidosPorContaAReceber = queryPedidos.ToLookup(c => c.IdContaAReceber);
            // Returns early when no receivable is linked to any order, so the item loop is
            // skipped.
            if (pedidosPorContaAReceber.Any() == false)
                return;
            foreach (var item in relatorio.Itens)
            {
                if (pedidosPorContaAReceber.Contains(item.Id) == false)
                    continue;
                // Distinct order numbers are passed to MyString.FromList with "/" as the
                // separator.
                var numerosDosPedidos = pedidosPorContaAReceber[item.Id].Select(p => p.NumeroDoPedido).Distinct().ToList();
                item.NumeroDoPedido = MyString.FromList(numerosDosPedidos, "/");
            }
        }

        /// <summary>
        /// Advance balance per client, summed over the permitted companies.
        /// </summary>
        private class SaldoDeAdiantamento
        {
            public int IdCliente { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// One row per account and contract pair.
        /// </summary>
        private class Contrato
        {
            public int IdContaAReceber { get; set; }
            public String NumeroDoContrato { get; set; }
        }

        /// <summary>
        /// One row per account with the unit, department and cost-centre names, any of which may be
        /// null or empty.
        /// </summary>
        private class Unidade
        {
            public int IdContaAReceber { get; set; }
            public String NomeDaUnidade { get; set; }
            public String NomeDoDepartamento { get; set; }
            public String NomeDoCentroDeCustos { get; set; }
        }

        /// <summary>
        /// Receipts for one account over the filtered period. Amounts are sums, while the Id and
        /// the date are the largest values in the group.
        /// </summary>
        private class Recebimento
        {
            public int IdContaAReceber { get; set; }
            public int IdRecebimento { get; set; }
            public DateTime DataDoRecebimento { get; set; }
            public decimal ValorPrincipal { get; set; }
            public decimal ValorDosJuros { get; set; }
            public decimal ValorDaMulta { get; set; }
            public decimal ValorDeOutrosAcrescimos { get; set; }
            public decimal ValorDaVariacaoCambial { get; set; }
            public decimal ValorDosDescontos { get; set; }
            public decimal ValorRecebido { get; set; }
        }

        /// <summary>
        /// Bank account of an account's receipts, keyed by the account Id.
        /// </summary>
        private class ContaCorrente
        {
            public int IdContaAReceber { get; set; }
            public int IdContaCorrente { get; set; }
            public String Nome { get; set; }
        }

        /// <summary>
        /// One row per account and sales order pair, from the join in recuperaPedidos.
        /// </summary>
        private class Pedido
        {
            public int IdContaAReceber { get; set; }
            public String NumeroDoPedido { get; set; }
        }
    }
}
