/*
 * Builds the budget appropriation report from financial movements joined to their checking
 * accounts, then attaches the budget-account appropriations recorded for each movement. Lista
 * drives a fixed order: movements are loaded into the public apropriacoes field first, because
 * recuperaApropriacoes reads that list to bound the IdOrigem range it fetches. Appropriations are
 * then merged into the same list, which may split one movement into several rows. The list is
 * optionally narrowed to chosen budget accounts and normalized. Each call to Lista replaces Itens
 * in the shared field.
 */
using Constants.Enumerations;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.Helper;
using Infra.Extensions;
using System.Linq;

namespace DataAccess.Reader
{
    /// <summary>
    /// Classe responsável por gerar os relatórios de Apropriação do Budget.
    /// </summary>
    public class ApropriacoesDoBudgetReader : BasicReader
    {        
        /// <summary>
        /// Armazena o resultado do relatório.
        /// </summary>
        public ApropriacoesDoBudgetDTO apropriacoes = new ApropriacoesDoBudgetDTO();

        /// <summary>
        /// Inner join on IdContaCorrente, so a movement whose checking account is not found is left
        /// out. Origem is set to the same fixed text that recuperaApropriacoes matches, and
        /// IdOrigem is the movement Id that appropriations point to.
        /// </summary>
        private IQueryable<ApropriacoesDoBudgetDTO.Item> QueryItens
        {
            get
            {
                var itens = Db.GetTable<MovimentacaoFinanceiraEntity>().Join(Db.GetTable<ContaCorrenteEntity>(),
                    movimentacao => movimentacao.IdContaCorrente,
                    contaCorrente => contaCorrente.Id, (movimentacao, contaCorrente) => new ApropriacoesDoBudgetDTO.Item
                {
                    Data = movimentacao.Data,
                    Descricao = movimentacao.Descricao,
                    IdContaCorrente = movimentacao.IdContaCorrente,
                    IdEmpresa = contaCorrente.IdEmpresa,
                    IdOrigem = movimentacao.Id,
                    IdTransferencia = movimentacao.IdTransferencia,
                    Natureza = movimentacao.Natureza,
                    NomeDaContaCorrente = contaCorrente.Nome,
                    NomeDoFavorecido = movimentacao.NomeFavorecido,
                    Origem = "Movimentação Financeira",
                    Valor = movimentacao.Valor
                });

                return itens;
            }
        }

        /// <summary>
        /// Inner join with the budget accounts, so an appropriation whose account is not found
        /// never reaches the merge.
        /// </summary>
        private IQueryable<Apropriacao> QueryApropriacoes
        {
            get
            {
                var apropriacoes = Db.GetTable<ApropriacaoDoBudgetEntity>().Join(Db.GetTable<ContaDoBudgetEntity>(),
                apropriacao => apropriacao.IdContaDoBudget,
                conta => conta.Id, (apropriacao, conta) => new Apropriacao
                {
                    IdContaDoBudget = apropriacao.IdContaDoBudget,
                    IdOrigem = apropriacao.IdOrigem,
                    NomeDaContaDoBudget = conta.Nome,
                    Origem = apropriacao.Origem,
                    Valor = apropriacao.Valor
                });

                return apropriacoes;
            }
        }

        /// <summary>
        /// Gera a lista para o relatório de apropriação do budget.
        /// </summary>
        public ApropriacoesDoBudgetDTO Lista(FiltroDeApropriacoesDoBudgetDTO filtro)
        {
            // These two calls must stay in this order, because recuperaApropriacoes computes its
            // IdOrigem range from the movements already stored in apropriacoes.Itens.
            carregaMovimentacoesFinanceiras(recuperaMovimentacoesFinanceiras(filtro));
            carregaApropriacoes(recuperaApropriacoes());

            // This runs after the merge because it filters on IdContaDoBudget, which only
            // carregaApropriacoes sets.
            if (filtro.IsFiltrarContas)
                filtraContas(filtro);

            apropriacoes.Normaliza();

            return apropriacoes;
        }

        private IQueryable<ApropriacoesDoBudgetDTO.Item> recuperaMovimentacoesFinanceiras(FiltroDeApropriacoesDoBudgetDTO filtro)
        {
            var query = QueryItens;

            // When transfers are not wanted, only movements with a null IdTransferencia remain.
            if (!filtro.IsConsiderarTransferencias)
                query = query.Where(i => i.IdTransferencia == null);

            if (filtro.IsFiltrarEmpresas && filtro.IdsEmpresas != null)
                query = query.Where(i => filtro.IdsEmpresas.Contains(i.IdEmpresa));

            // With this filter on, movements with a null IdContaCorrente are dropped before the
            // list is checked.
            if (filtro.IsFiltrarContasCorrentes && filtro.IdsContasCorrentes != null)
                query = query.Where(i => i.IdContaCorrente != null && filtro.IdsContasCorrentes.Contains(i.IdContaCorrente.Value));

            // Each date bound is inclusive and applies only when its own flag is set, so either
            // end can be left open.
            if (filtro.IsFiltrarData && filtro.Periodo.ConsiderarDataInicial)
                query = query.Where(i => i.Data >= filtro.Periodo.DataInicial);

            if (filtro.IsFiltrarData && filtro.Periodo.ConsiderarDataFinal)
                query = query.Where(i => i.Data <= filtro.Periodo.DataFinal);

            // Sorting by Data and then IdOrigem fixes the row order, which carregaApropriacoes
            // keeps when it rebuilds the list.
            query = query.OrderBy(i => i.Data).ThenBy(i => i.IdOrigem);

            return query;
        }

        private IQueryable<Apropriacao> recuperaApropriacoes()
        {
            // The range only narrows the fetch. For loaded IdOrigem 5, 9 and 12 it fetches 5
            // through 12, and an appropriation for 7 is fetched but never looked up. With no
            // movements, both bounds are 0.
            int menorIdOrigem = apropriacoes.Itens.Any() ? apropriacoes.Itens.Min(a => a.IdOrigem) : 0;
            int maiorIdOrigem = apropriacoes.Itens.Any() ? apropriacoes.Itens.Max(a => a.IdOrigem) : 0;

            var query = QueryApropriacoes;
            // Only appropriations whose Origem equals the text QueryItens gives every movement are
            // kept.
            query = query.Where(a => a.Origem == "Movimentação Financeira");
            query = query.Where(a => a.IdOrigem >= menorIdOrigem);
            query = query.Where(a => a.IdOrigem <= maiorIdOrigem);

            return query;
        }

        /// <summary>
        /// Carrega a lista de movimentações financeiras.
        /// </summary>
        private void carregaMovimentacoesFinanceiras(IQueryable<ApropriacoesDoBudgetDTO.Item> queryMovimentacoes)
        {
            apropriacoes.Itens = queryMovimentacoes.ToList();
        }

        private void carregaApropriacoes(IQueryable<Apropriacao> queryApropriacoes)
        {
            // A lookup returns an empty group for a missing key instead of throwing, which the
            // no-appropriation branch below relies on.
            var apropriacoesPorIdOrigem = queryApropriacoes.ToLookup(a => a.IdOrigem);
            var itemApropriacoes = apropriacoes.Itens.ToList();

            // The list is cleared and refilled from the copy, so rows keep the sorted movement
            // order, with split rows placed where their movement was.
            apropriacoes.Itens.Clear();

            foreach (var itemApropriacao in itemApropriacoes)
            {
                var apropriacoesNoItem = apropriacoesPorIdOrigem[itemApropriacao.IdOrigem].ToList();

                // A movement with no appropriation is kept as is, with no budget account.
                if (!apropriacoesNoItem.Any())
                {
                    apropriacoes.Itens.Add(itemApropriacao);
                    continue;
                }

                // With a single appropriation, the row keeps the movement's own Valor and only
                // gains the account.
                if (apropriacoesNoItem.Count == 1)
                {
                    var apropriacao = apropriacoesNoItem.First();

                    itemApropriacao.IdContaDoBudget = apropriacao.IdContaDoBudget;
                    itemApropriacao.NomeDaContaDoBudget = apropriacao.NomeDaContaDoBudget;

                    apropriacoes.Itens.Add(itemApropriacao);
                    continue;
                }

                // With several appropriations, each clone takes the appropriation's Valor. For
                // example, a movement of 100 split 60 and 40 gives two rows of 60 and 40.
                foreach (var apropriacao in apropriacoesNoItem)
                {
                    var clone = itemApropriacao.Clona();

                    clone.IdContaDoBudget = apropriacao.IdContaDoBudget;
                    clone.NomeDaContaDoBudget = apropriacao.NomeDaContaDoBudget;
                    clone.Valor = apropriacao.Valor;

                    apropriacoes.Itens.Add(clone);
                }
            }
        }

        /// <summary>
        /// Filtra a lista por contas do budget.
        /// </summary>
        private void filtraContas(FiltroDeApropriacoesDoBudgetDTO filtro)
        {
            // ToDictionary throws if IdsContas holds the same id twice. The dictionary serves only
            // as a fast membership check.
            var idsContas = filtro.IdsContas.ToDictionary(i => i, i => i);

            var itens = apropriacoes.Itens.ToList();

            apropriacoes.Itens.Clear();

            foreach (var item in itens)
            {
                // Rows without a budget account are dropped whenever this filter is active.
                if (!item.IdContaDoBudget.HasValue)
                    continue;

                if (!idsContas.ContainsKey(item.IdContaDoBudget.Value))
                    continue;

                apropriacoes.Itens.Add(item);
            }
        }

        /// <summary>
        /// Classse que conterá as apropriações efetivas feitas pelo usuário.
        /// </summary>
        public class Apropriacao
        {
            /// <summary>
            /// Origem is compared with the movement origin text, and IdOrigem holds the movement Id
            /// used as the lookup key in carregaApropriacoes.
            /// </summary>
            public string Origem { get; set; }
            public int IdOrigem { get; set; }
            public int IdContaDoBudget { get; set; }
            public string NomeDaContaDoBudget { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
