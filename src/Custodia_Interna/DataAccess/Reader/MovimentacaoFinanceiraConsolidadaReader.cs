/*
 * Builds a consolidated cash-movement report for a filter. Consulta stores the filter and adds an
 * opening-balance row computed from movements due before the period, then appends the period's
 * items and attaches the business units linked to each movement. It can then keep only items
 * matching the chosen units, and it recomputes a running balance down the list. The filter and the
 * report are fields that every step reads or changes, so the steps depend on running through
 * Consulta in this order. The opening row goes in first, and both the unit filter and the balance
 * calculation rely on it being at the head of the list.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class MovimentacaoFinanceiraConsolidadaReader : BasicReader
    {
        #region Propriedades e atributos

        /// <summary>
        /// Row type for the unit-per-movement query; its comparer methods compare by business unit
        /// id alone, ignoring movement and name.
        /// </summary>
        private class UnidadeDeNegocioVinculada : IEqualityComparer<UnidadeDeNegocioVinculada>
        {
            #region IEqualityComparer

            public bool Equals(UnidadeDeNegocioVinculada unidade1, UnidadeDeNegocioVinculada unidade2)
            {
                return (unidade1.IdUnidadeDeNegocio == unidade2.IdUnidadeDeNegocio);
            }

            public int GetHashCode(UnidadeDeNegocioVinculada unidade)
            {
                return IdUnidadeDeNegocio;
            }

            #endregion

            #region Propriedades

            public int IdMovimentacao { get; set; }

            public int IdUnidadeDeNegocio { get; set; }

            public string NomeUnidadeDeNegocio { get; set; }

            #endregion
        }

        private readonly Domain.interfaces.IRepositorio repositorio = new Repositorio();

        private readonly MovimentacaoFinanceiraConsolidadaDTO relatorio = new MovimentacaoFinanceiraConsolidadaDTO
        {
            Itens = new List<MovimentacaoFinanceiraConsolidadaDTO.Item>()
        };


        private FiltroMovimentacaoFinanceiraConsolidadaDTO filtro;

        private List<int> idsContasCorrentesPermitidas;

        /// <summary>
        /// Loaded on first read and cached in the field; a null result from the repository is not
        /// cached, so the next read queries again.
        /// </summary>
        public List<int> IdsContasCorrentesPermitidas
        {
            get
            {
                if (idsContasCorrentesPermitidas != null)
                    return idsContasCorrentesPermitidas;

                idsContasCorrentesPermitidas = this.repositorio.ContasCorrentes.ListaIdsDasContasCorrentesPermitidas();

                return idsContasCorrentesPermitidas;
            }
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// The opening balance must be added before the items, because
        /// filtraItensPorUnidadeDeNegocio and calculaSaldos both take the first item as the
        /// starting balance.
        /// </summary>
        public MovimentacaoFinanceiraConsolidadaDTO Consulta(FiltroMovimentacaoFinanceiraConsolidadaDTO filtro)
        {
            this.filtro = filtro;

            this.carregaSaldoInicial(this.recuperaSaldoInicial());

            this.carregaItens(this.recuperaItens());

            this.carregaUnidadesDeNegocioVinculadas(this.recuperaUnidadesDeNegocioVinculadas());

            if (filtro.IsFiltrarUnidadesDeNegocio)
                this.filtraItensPorUnidadeDeNegocio();

            this.calculaSaldos();

            this.relatorio.Normaliza();

            return relatorio;
        }

        #region SALDO INICIAL    

        /// <summary>
        /// Nets every movement due strictly before the period's start date, limited by company and
        /// current account only when those filters are switched on. ENTRADA counts as positive and
        /// any other nature as negative, so entries of 500 and exits of 200 give 300. Any exception
        /// from the query yields zero.
        /// </summary>
        private decimal recuperaSaldoInicial()
        {
            try
            {
                // The database sums per nature, so at most one row per Natureza value comes back
                // before the signs are applied.
                var queryMovimentações = from movimentacao in this.Db.GetTable<Entity.MovimentacaoFinanceiraEntity>()
                                         join conta in this.Db.GetTable<Entity.ContaCorrenteEntity>()
                                         on movimentacao.IdContaCorrente equals conta.Id
                                         where (!this.filtro.IsFiltrarEmpresas || this.filtro.IdsEmpresas.Contains(conta.IdEmpresa))
                                         && (!this.filtro.IsFiltrarContasCorrentes || this.filtro.IdsContasCorrentes.Contains(movimentacao.IdContaCorrente))
                                         && movimentacao.DataVencimento < this.filtro.Periodo.DataInicial.Date
                                         group movimentacao by movimentacao.Natureza into grupo
                                         select new
                                         {
                                             Natureza = grupo.Key,
                                             Valor = grupo.Sum(m => m.Valor)
                                         };

                var query = from m in queryMovimentações
                            select m.Natureza == "ENTRADA" ? m.Valor : -m.Valor;

                var saldoEmReal = query.Sum();
                return saldoEmReal;
            }
            catch
            {
                return decimal.Zero;
            }                        
        }

        /// <summary>
        /// The opening row carries only the balance and uses the period start as both dates; it has
        /// no movement id, so the unit-linking step skips it.
        /// </summary>
        private void carregaSaldoInicial(decimal valor)
        {
            var item = new MovimentacaoFinanceiraConsolidadaDTO.Item()
            {
                DataEmissao = this.filtro.Periodo.DataInicial,
                DataVencimento = this.filtro.Periodo.DataInicial,
                Descricao = "SALDO INICIAL",
                ValorSaldo = valor
            };

            this.relatorio.Itens.Add(item);

        }
        #endregion

        #region MOVIMENTAÇÕES / ITENS

        private void carregaItens(IEnumerable<MovimentacaoFinanceiraConsolidadaDTO.Item> queryItens)
        {
            this.relatorio.Itens.AddRange(queryItens.ToList());
        }

        /// <summary>
        /// Groups the unit rows by movement id and gives each item that has units a new list. Items
        /// without a movement id, or with no matching rows, keep their UnidadesDeNegocioVinculadas
        /// untouched.
        /// </summary>
        private void carregaUnidadesDeNegocioVinculadas(IEnumerable<UnidadeDeNegocioVinculada> queryUnidades)
        {
            var unidadesPorMovimentacao = queryUnidades.ToLookup(u => u.IdMovimentacao);

            foreach (var relatorioItem in this.relatorio.Itens)
            {
                if (!relatorioItem.IdMovimentacao.HasValue)
                    continue;

                // Indexing a lookup with a missing key gives an empty sequence, not an error, so
                // the Any check below handles movements with no units.
                var unidadesDaMovimentacao = unidadesPorMovimentacao[relatorioItem.IdMovimentacao.Value].Distinct().ToList();
                if (!unidadesDaMovimentacao.Any())
                    continue;

                relatorioItem.UnidadesDeNegocioVinculadas = new List<MovimentacaoFinanceiraConsolidadaDTO.UnidadeDeNegocioVinculada>();

                foreach (var unidade in unidadesDaMovimentacao)
                {
                    var unidadeDTO = new MovimentacaoFinanceiraConsolidadaDTO.UnidadeDeNegocioVinculada { Id = unidade.IdUnidadeDeNegocio, Nome = unidade.NomeUnidadeDeNegocio };
                    relatorioItem.UnidadesDeNegocioVinculadas.Add(unidadeDTO);
                }
            }
        }       
        
        /// <summary>
        /// Rebuilds the item list from a copy, keeping the first row and then every item sharing at
        /// least one unit id with the filter. For example, with filter ids {3, 5}, an item linked
        /// to {5, 7} stays and one linked to {7} is dropped.
        /// </summary>
        private void filtraItensPorUnidadeDeNegocio()
        {
            var itensAux = this.relatorio.Itens.ToList();

            this.relatorio.Itens.Clear();

            //Sempre carrega o Saldo Inicial (primeira posição)
            this.relatorio.Itens.Add(itensAux.First());

            foreach(var item in itensAux)
            {
                //Ignora os que não tem Unidade de negócio, mas mantem o Saldo Inicial
                if (item.UnidadesDeNegocioVinculadas == null)
                    continue;

                var idsUnidadesDeNegocio = item.UnidadesDeNegocioVinculadas.Select(u => u.Id);
                var containsOneUnidadeDeNegocio = this.filtro.IdsUnidadesDeNegocio.Intersect(idsUnidadesDeNegocio).Any();

                if (!containsOneUnidadeDeNegocio)
                    continue;

                this.relatorio.Itens.Add(item);
            }

        }

        #endregion

        /// <summary>
        /// Recomputes balances after filtering, so they reflect only the rows that remain. The seed
        /// is the first row's saldo, and that row adds its own entry and exit. Opening 300, then an
        /// entry of 100, gives 400, and a later exit of 50 gives 350.
        /// </summary>
        private void calculaSaldos()
        {
            decimal saldo = this.relatorio.Itens.First().ValorSaldo.GetValueOrDefault();

            foreach (var item in this.relatorio.Itens)
            {
                // A missing entry or exit counts as zero.
                item.ValorSaldo = saldo + item.ValorEntrada.GetValueOrDefault() - item.ValorSaida.GetValueOrDefault();
                saldo = item.ValorSaldo.GetValueOrDefault();
            }
        }


        #endregion
    }
}
