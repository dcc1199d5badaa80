/*
 * Builds stock ledger cards (FichaDeEstoqueBO) from MovimentoDeEstoque rows and writes computed
 * results back. Each read path has the same two stages. First it sums an opening balance from the
 * movements dated before dataInicial, where "ENTRADA" rows add and every other nature subtracts.
 * Then it loads the movements dated on or after dataInicial and sorts them by reference date,
 * nature and id. Each card gets its opening quantity and value (zero when nothing precedes the
 * date) and its ordered items before CalculaSaldos is called on it. The ListaFichas overloads
 * differ only in how cards are keyed: by item, by item type, by storage location, or by explicit
 * location/item/lot keys.
 */
using DataAccess.Entity;
using Domain.dto;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;

namespace DataAccess.Repository
{
    public class FichaDeEstoqueRepository : RepositoryBase, IFichaDeEstoqueRepository
    {
        /// <summary>
        /// Copies computed figures from each DTO detail onto its attached MovimentoDeEstoque
        /// entity, then persists them with one SubmitChanges. The movement value comes from
        /// ValorEntrada when the nature is "ENTRADA" and from ValorSaida for any other nature.
        /// </summary>
        public void SalvaFicha(FichaDeEstoqueDTO ficha)
        {
            foreach (var detalhe in ficha.Detalhes)
            {
                var movimento = detalhe.Movimento;
                // A detail with no attached movement has nothing to update and is skipped.
                if (movimento == null)
                    continue;

                // These are read through .Value, so every detail that has a movement must carry
                // CustoMedio, plus ValorEntrada or ValorSaida to match its nature. Otherwise the
                // assignment throws inside the loop.
                movimento.CustoMedio = detalhe.CustoMedio.Value;
                movimento.Valor = movimento.Natureza == "ENTRADA" ? detalhe.ValorEntrada.Value : detalhe.ValorSaida.Value;
            }
            // Runs once, after the loop, so an exception in any detail stops this call and no
            // change from this ficha is submitted here.
            Db.SubmitChanges();
        }

        /// <summary>
        /// Projection row for an opening balance: the net quantity and value of the movements that
        /// precede dataInicial for one key. Each query fills only the key fields it groups by; the
        /// others keep their defaults.
        /// </summary>
        private class SaldoInicial
        {
            public int IdLocalDeArmazenagem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Builds one card for a single location, item and lot. Here a null numeroDoLote selects
        /// only movements whose lot is null, unlike the overload by locations, where null means any
        /// lot.
        /// </summary>
        public FichaDeEstoqueBO ConsultaFicha(int idLocalDeArmazenagem, int idItemDeEstoque, string numeroDoLote, DateTime dataInicial)
        {
            // Computed once so the query can spell out both cases. In SQL an equality test against
            // NULL never matches, so a null lot needs its own IS NULL branch.
            var isContemNumeroDoLote = numeroDoLote != null;
            // Location and item are fixed, so grouping by IdItem yields at most one row, and
            // FirstOrDefault returns null when no movement precedes dataInicial. Example: an
            // ENTRADA of quantity 10 and value 100 plus a SAIDA of 4 and 40 give Quantidade 6 and
            // Valor 60. Rows with a null DataReferencia fail the SQL date comparison and are
            // counted in neither query.
            var saldosIniciais = (
                    from movimento in Db.GetTable<MovimentoDeEstoque>()
                    where movimento.IdLocal == idLocalDeArmazenagem
                        && movimento.IdItem == idItemDeEstoque
                        && ((isContemNumeroDoLote && movimento.NumeroDoLote == numeroDoLote) || (!isContemNumeroDoLote && movimento.NumeroDoLote == null))
                        && movimento.DataReferencia < dataInicial
                    group movimento by movimento.IdItem into grupo
                    select new SaldoInicial { IdItemDeEstoque = grupo.Key, Quantidade = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade)), Valor = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)) }
                ).FirstOrDefault();

            // Deferred query for the period's movements; it runs only when ToList is called in the
            // initializer below. ValorMovimento and ValorOriginalMovimento are both seeded from
            // the stored Valor, so they are equal when the card is built.
            var movimentos =
                from movimento in Db.GetTable<MovimentoDeEstoque>()
                where movimento.IdLocal == idLocalDeArmazenagem
                    && movimento.IdItem == idItemDeEstoque
                    && ((isContemNumeroDoLote && movimento.NumeroDoLote == numeroDoLote) || (!isContemNumeroDoLote && movimento.NumeroDoLote == null))
                    && movimento.DataReferencia >= dataInicial
                select new FichaDeEstoqueBO.Item
                    {
                        DataEHora = movimento.DataEHora,
                        DataReferencia = movimento.DataReferencia.Value,
                        Historico = movimento.Historico,
                        Id = movimento.Id,
                        IdLocalDeArmazenagem = movimento.IdLocal,
                        IdItemDeEstoque = movimento.IdItem,
                        IdOrigem = movimento.IdOrigem,
                        IdPesagem = movimento.IdPesagem,
                        IdUnidadeDeMedida = movimento.IdUnidadeDeMedida,
                        IdUnidadeDeVolume = movimento.IdUnidadeDeVolume,
                        IdUsuario = movimento.IdUsuario,
                        Multiplo = movimento.Multiplo,
                        Natureza = movimento.Natureza,
                        NumeroDeVolumes = movimento.NumeroDeVolumes,
                        NumeroDocumento = movimento.NumeroDocumento,
                        NumeroDoLote = movimento.NumeroDoLote,
                        Origem = movimento.Origem,
                        QuantidadeMovimento = movimento.Quantidade,
                        ValorMovimento = movimento.Valor,
                        ValorOriginalMovimento = movimento.Valor
                    };

            // The rows are materialized first and then sorted in memory. Ties on DataReferencia
            // are broken by the Natureza text and then by Id, which gives movements sharing a day
            // a fixed order. A null opening balance becomes zero quantity and zero value.
            var ficha = new FichaDeEstoqueBO
                {
                    DataInicial = dataInicial,
                    IdItemDeEstoque = idItemDeEstoque,
                    IdLocalDeArmazenagem = idLocalDeArmazenagem,
                    NumeroDoLote = numeroDoLote,
                    QuantidadeInicial = saldosIniciais == null ? 0 : saldosIniciais.Quantidade,
                    ValorInicial = saldosIniciais == null ? 0 : saldosIniciais.Valor,
                    Itens = movimentos.ToList().OrderBy(m => m.DataReferencia).ThenBy(m => m.Natureza).ThenBy(m => m.Id).ToList()
                };

            // Each read method in this class calls this as the last step, on a card whose opening
            // balance and ordered items are already set.
            ficha.CalculaSaldos();

            return ficha;
        }

        /// <summary>
        /// Builds one card per requested item at one location. No lot filter is applied, so all
        /// lots of an item, including unlotted rows, merge into a single card whose NumeroDoLote
        /// stays unset. idsItensDeEstoque is enumerated by both queries and by the loop, so it must
        /// yield the same ids each time.
        /// </summary>
        public List<FichaDeEstoqueBO> ListaFichas(int idLocalDeArmazenagem, IEnumerable<int> idsItensDeEstoque, DateTime dataInicial)
        {
            var fichas = new List<FichaDeEstoqueBO>();

            // The id list becomes an IN condition in SQL. The dictionary holds one net row per
            // item that has movements before dataInicial.
            var saldosIniciais = (
                from movimento in Db.GetTable<MovimentoDeEstoque>()
                where movimento.IdLocal == idLocalDeArmazenagem
                    && idsItensDeEstoque.Contains(movimento.IdItem)
                    && movimento.DataReferencia < dataInicial
                group movimento by movimento.IdItem into grupo
                select new SaldoInicial { IdItemDeEstoque = grupo.Key, Quantidade = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade)), Valor = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)) }
            ).ToDictionary(s => s.IdItemDeEstoque);

            // Same filters but on or after dataInicial; it is executed once, by ToLookup below,
            // which groups the rows in memory by item.
            var movimentos =
                from movimento in Db.GetTable<MovimentoDeEstoque>()
                where movimento.IdLocal == idLocalDeArmazenagem
                    && idsItensDeEstoque.Contains(movimento.IdItem)
                    && movimento.DataReferencia >= dataInicial
                select new FichaDeEstoqueBO.Item
                    {
                        DataEHora = movimento.DataEHora,
                        DataReferencia = movimento.DataReferencia.Value,
                        Historico = movimento.Historico,
                        Id = movimento.Id,
                        IdLocalDeArmazenagem = movimento.IdLocal,
                        IdItemDeEstoque = movimento.IdItem,
                        IdOrigem = movimento.IdOrigem,
                        IdPesagem = movimento.IdPesagem,
                        IdUnidadeDeMedida = movimento.IdUnidadeDeMedida,
                        IdUnidadeDeVolume = movimento.IdUnidadeDeVolume,
                        IdUsuario = movimento.IdUsuario,
                        Multiplo = movimento.Multiplo,
                        Natureza = movimento.Natureza,
                        NumeroDeVolumes = movimento.NumeroDeVolumes,
                        NumeroDocumento = movimento.NumeroDocumento,
                        NumeroDoLote = movimento.NumeroDoLote,
                        Origem = movimento.Origem,
                        QuantidadeMovimento = movimento.Quantidade,
                        ValorMovimento = movimento.Valor,
                        ValorOriginalMovimento = movimento.Valor
                    };
            var movimentosAgrupados = movimentos.ToLookup(i => i.IdItemDeEstoque);

            // Iterates the requested ids rather than the lookup, so cards follow the caller's
            // order. An item with no movements still gets a card: the lookup returns an empty
            // sequence for a missing key, and the balance falls back to zero. A repeated id yields
            // a repeated card.
            foreach (var idItemDeEstoque in idsItensDeEstoque)
            {
                var saldoInicial = saldosIniciais.ContainsKey(idItemDeEstoque) ? saldosIniciais[idItemDeEstoque] : null;

                var itens =
                    from movimento in movimentosAgrupados[idItemDeEstoque]
                    orderby movimento.DataReferencia, movimento.Natureza, movimento.Id
                    select movimento;

                var ficha = new FichaDeEstoqueBO
                    {
                        DataInicial = dataInicial,
                        IdItemDeEstoque = idItemDeEstoque,
                        IdLocalDeArmazenagem = idLocalDeArmazenagem,
                        QuantidadeInicial = saldoInicial == null ? 0 : saldoInicial.Quantidade,
                        ValorInicial = saldoInicial == null ? 0 : saldoInicial.Valor,
                        Itens = itens.ToList()
                    };

                ficha.CalculaSaldos();

                fichas.Add(ficha);
            }

            return fichas;
        }

        /// <summary>
        /// Builds cards for the items of one stock type at one location. Placing idTipoDeEstoque
        /// inside the composite join key makes the inner join act as a type filter. Items of the
        /// type that have no movements at this location get no card.
        /// </summary>
        public List<FichaDeEstoqueBO> ListaFichas(int idLocalDeArmazenagem, int idTipoDeEstoque, DateTime dataInicial)
        {
            var fichas = new List<FichaDeEstoqueBO>();

            var movimentos = Db.GetTable<MovimentoDeEstoque>();
            var itens = Db.GetTable<ItemDeEstoqueEntity>();

            // Materialized to a list because it is used twice: as the dictionary of balances and
            // as a source of ids.
            var saldosIniciaisIncompletos = (
                 from movimento in movimentos
                 join item in itens on new { IdItem = movimento.IdItem, IdTipo = idTipoDeEstoque } equals new { IdItem = item.Id, IdTipo = item.IdTipo }
                 where movimento.IdLocal == idLocalDeArmazenagem && movimento.DataReferencia < dataInicial
                 group movimento by movimento.IdItem into grupo
                 select new SaldoInicial { IdItemDeEstoque = grupo.Key, Quantidade = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade)), Valor = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)) }
             ).ToList();

            var saldosIniciais = saldosIniciaisIncompletos.ToDictionary(s => s.IdItemDeEstoque);

            // Left deferred, so it is executed by the Union below and again by ToLookup, each time
            // as its own database query.
            var itensMovimentados =
                from movimento in movimentos
                join item in itens on new { IdItem = movimento.IdItem, IdTipo = idTipoDeEstoque } equals new { IdItem = item.Id, IdTipo = item.IdTipo }
                where movimento.IdLocal == idLocalDeArmazenagem
                    && movimento.DataReferencia >= dataInicial
                select new FichaDeEstoqueBO.Item
                    {
                        DataEHora = movimento.DataEHora,
                        DataReferencia = movimento.DataReferencia.Value,
                        Historico = movimento.Historico,
                        Id = movimento.Id,
                        IdLocalDeArmazenagem = movimento.IdLocal,
                        IdItemDeEstoque = movimento.IdItem,
                        IdOrigem = movimento.IdOrigem,
                        IdPesagem = movimento.IdPesagem,
                        IdUnidadeDeMedida = movimento.IdUnidadeDeMedida,
                        IdUnidadeDeVolume = movimento.IdUnidadeDeVolume,
                        IdUsuario = movimento.IdUsuario,
                        Multiplo = movimento.Multiplo,
                        Natureza = movimento.Natureza,
                        NumeroDeVolumes = movimento.NumeroDeVolumes,
                        NumeroDocumento = movimento.NumeroDocumento,
                        NumeroDoLote = movimento.NumeroDoLote,
                        Origem = movimento.Origem,
                        QuantidadeMovimento = movimento.Quantidade,
                        ValorMovimento = movimento.Valor,
                        ValorOriginalMovimento = movimento.Valor
                    };

            // The card set is every item with either a balance before dataInicial or a movement
            // from it on. For example, an item whose only movements precede the date still gets a
            // card, with its opening balance and no items.
            var idsItensDeEstoque =
                (from saldoInicial in saldosIniciaisIncompletos select saldoInicial.IdItemDeEstoque).Union(from item in itensMovimentados select item.IdItemDeEstoque)
                    .Distinct().ToList();

            // Groups the period's rows in memory by item. An id that came only from the balances
            // finds an empty group here.
            var itensAgrupadosPorIdItemDeEstoque = itensMovimentados.ToLookup(i => i.IdItemDeEstoque);

            foreach (var idItemDeEstoque in idsItensDeEstoque)
            {
                var saldoInicial = saldosIniciais.ContainsKey(idItemDeEstoque) ? saldosIniciais[idItemDeEstoque] : null;

                var itensMovimentadosDoItemAtual =
                    from movimento in itensAgrupadosPorIdItemDeEstoque[idItemDeEstoque]
                    orderby movimento.DataReferencia, movimento.Natureza, movimento.Id
                    select movimento;

                var ficha = new FichaDeEstoqueBO
                    {
                        DataInicial = dataInicial,
                        IdItemDeEstoque = idItemDeEstoque,
                        IdLocalDeArmazenagem = idLocalDeArmazenagem,
                        QuantidadeInicial = saldoInicial == null ? 0 : saldoInicial.Quantidade,
                        ValorInicial = saldoInicial == null ? 0 : saldoInicial.Valor,
                        Itens = itensMovimentadosDoItemAtual.ToList()
                    };

                ficha.CalculaSaldos();

                fichas.Add(ficha);
            }

            return fichas;
        }

        /// <summary>
        /// Builds one card per requested location for a single item. Here a null numeroDoLote drops
        /// the lot filter, so all lots and unlotted rows of the item merge per location; a given
        /// lot matches only that lot.
        /// </summary>
        public List<FichaDeEstoqueBO> ListaFichas(IEnumerable<int> idsLocaisDeArmazenagem, int idItemDeEstoque, string numeroDoLote, DateTime dataInicial)
        {
            var fichas = new List<FichaDeEstoqueBO>();

            // Grouped by IdLocal, so the dictionary maps each location to its net opening quantity
            // and value. Locations with no earlier movement are absent and later fall back to
            // zero.
            var saldosIniciais = (
                    from movimento in Db.GetTable<MovimentoDeEstoque>()
                    where idsLocaisDeArmazenagem.Contains(movimento.IdLocal) && movimento.IdItem == idItemDeEstoque && (numeroDoLote == null || movimento.NumeroDoLote == numeroDoLote) && movimento.DataReferencia < dataInicial
                    group movimento by movimento.IdLocal into grupo
                    select new SaldoInicial { IdLocalDeArmazenagem = grupo.Key, Quantidade = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade)), Valor = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)) }
                ).ToDictionary(s => s.IdLocalDeArmazenagem);

            var movimentos =
                from movimento in Db.GetTable<MovimentoDeEstoque>()
                where idsLocaisDeArmazenagem.Contains(movimento.IdLocal)
                    && movimento.IdItem == idItemDeEstoque
                    && (numeroDoLote == null || movimento.NumeroDoLote == numeroDoLote)
                    && movimento.DataReferencia >= dataInicial
                select new FichaDeEstoqueBO.Item
                    {
                        DataEHora = movimento.DataEHora,
                        DataReferencia = movimento.DataReferencia.Value,
                        Historico = movimento.Historico,
                        Id = movimento.Id,
                        IdLocalDeArmazenagem = movimento.IdLocal,
                        IdItemDeEstoque = movimento.IdItem,
                        IdOrigem = movimento.IdOrigem,
                        IdPesagem = movimento.IdPesagem,
                        IdUnidadeDeMedida = movimento.IdUnidadeDeMedida,
                        IdUnidadeDeVolume = movimento.IdUnidadeDeVolume,
                        IdUsuario = movimento.IdUsuario,
                        Multiplo = movimento.Multiplo,
                        Natureza = movimento.Natureza,
                        NumeroDeVolumes = movimento.NumeroDeVolumes,
                        NumeroDocumento = movimento.NumeroDocumento,
                        NumeroDoLote = movimento.NumeroDoLote,
                        Origem = movimento.Origem,
                        QuantidadeMovimento = movimento.Quantidade,
                        ValorMovimento = movimento.Valor,
                        ValorOriginalMovimento = movimento.Valor
                    };
            // Groups movements in memory by location. The loop below walks the caller's location
            // list, so a location without movements still yields an empty card with a zero
            // balance.
            var movimentosAgrupados = movimentos.ToLookup(i => i.IdLocalDeArmazenagem);

            foreach (var idLocalDeArmazenagem in idsLocaisDeArmazenagem)
            {
                var saldoInicial = saldosIniciais.ContainsKey(idLocalDeArmazenagem) ? saldosIniciais[idLocalDeArmazenagem] : null;

                var itens =
                    from movimento in movimentosAgrupados[idLocalDeArmazenagem]
                    orderby movimento.DataReferencia, movimento.Natureza, movimento.Id
                    select movimento;

                var ficha = new FichaDeEstoqueBO
                    {
                        DataInicial = dataInicial,
                        IdItemDeEstoque = idItemDeEstoque,
                        IdLocalDeArmazenagem = idLocalDeArmazenagem,
                        NumeroDoLote = numeroDoLote,
                        QuantidadeInicial = saldoInicial == null ? 0 : saldoInicial.Quantidade,
                        ValorInicial = saldoInicial == null ? 0 : saldoInicial.Valor,
                        Itens = itens.ToList()
                    };

                ficha.CalculaSaldos();

                fichas.Add(ficha);
            }

            return fichas;
        }

        /// <summary>
        /// Builds one card per explicit (location, item, lot) key. It composes a query for each key
        /// and joins them with Union into one IQueryable, so balances and movements each take a
        /// single database query however many keys there are.
        /// </summary>
        public List<FichaDeEstoqueBO> ListaFichas(IEnumerable<FichaDeEstoqueBO.Chave> chaves, DateTime dataInicial)
        {
            var fichas = new List<FichaDeEstoqueBO>();

            // Starts null and stays null only when chaves is empty.
            var saldosIniciaisAcumulados = default(IQueryable<SaldoInicial>);
            foreach (var chave in chaves)
            {
                // The per-key queries are deferred and execute only after the loop, so each must
                // capture its own copy of the key.
                var iChave = chave;
                // A null lot in the key matches only rows with a null lot; otherwise the lot must
                // be equal.
                var movimentosPorChaveQuery = 
                    Db.GetTable<MovimentoDeEstoque>().Where(
                        movimento => 
                            movimento.DataReferencia < dataInicial 
                            && movimento.IdLocal == iChave.IdLocalDeArmazenagem 
                            && movimento.IdItem == iChave.IdItemDeEstoque 
                            && ((movimento.NumeroDoLote == null && iChave.NumeroDoLote == null) || movimento.NumeroDoLote == iChave.NumeroDoLote))
                    .GroupBy(
                        movimento => new FichaDeEstoqueBO.Chave { IdLocalDeArmazenagem = movimento.IdLocal, IdItemDeEstoque = movimento.IdItem, NumeroDoLote = movimento.NumeroDoLote });

                var saldosIniciais = movimentosPorChaveQuery.Select(
                    grupo => new SaldoInicial
                        {
                            IdLocalDeArmazenagem = grupo.Key.IdLocalDeArmazenagem,
                            IdItemDeEstoque = grupo.Key.IdItemDeEstoque,
                            NumeroDoLote = grupo.Key.NumeroDoLote,
                            Quantidade = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade)),
                            Valor = grupo.Sum(m => (m.Natureza == "ENTRADA" ? m.Valor : -m.Valor))
                        });
                // Union rather than Concat: SQL UNION removes identical rows, so a key repeated in
                // chaves contributes its balance once, and ToDictionary below never meets the same
                // key twice.
                saldosIniciaisAcumulados = saldosIniciaisAcumulados != null ? saldosIniciaisAcumulados.Union(saldosIniciais) : saldosIniciais;
            }

            // The key is a value tuple, whose equality treats two null lots as equal, so unlotted
            // keys are still found in the final loop.
            var saldosIniciaisAcumuladosAgrupados = saldosIniciaisAcumulados == null
                                                        ? null
                                                        : saldosIniciaisAcumulados
                                                              .ToDictionary(
                                                                  s => (s.IdLocalDeArmazenagem, s.IdItemDeEstoque, s.NumeroDoLote));

            // Accumulates the period's movements per key the same way, again as one composed
            // query.
            var movimentosAcumulados = default(IQueryable<FichaDeEstoqueBO.Item>);
            foreach (var chave in chaves)
            {
                var iChave = chave;
                var movimentosPorChaveQuery =
                    Db.GetTable<MovimentoDeEstoque>().Where(
                        movimento =>
                        movimento.DataReferencia >= dataInicial
                        && movimento.IdLocal == iChave.IdLocalDeArmazenagem
                        && movimento.IdItem == iChave.IdItemDeEstoque
                        && ((movimento.NumeroDoLote == null && iChave.NumeroDoLote == null) || movimento.NumeroDoLote == iChave.NumeroDoLote));

                var movimentos = movimentosPorChaveQuery.Select(
                    movimento =>
                    new FichaDeEstoqueBO.Item
                    {
                        DataEHora = movimento.DataEHora,
                        DataReferencia = movimento.DataReferencia.Value,
                        Historico = movimento.Historico,
                        Id = movimento.Id,
                        IdLocalDeArmazenagem = movimento.IdLocal,
                        IdItemDeEstoque = movimento.IdItem,
                        IdOrigem = movimento.IdOrigem,
                        IdPesagem = movimento.IdPesagem,
                        IdUnidadeDeMedida = movimento.IdUnidadeDeMedida,
                        IdUnidadeDeVolume = movimento.IdUnidadeDeVolume,
                        IdUsuario = movimento.IdUsuario,
                        Multiplo = movimento.Multiplo,
                        Natureza = movimento.Natureza,
                        NumeroDeVolumes = movimento.NumeroDeVolumes,
                        NumeroDocumento = movimento.NumeroDocumento,
                        NumeroDoLote = movimento.NumeroDoLote,
                        Origem = movimento.Origem,
                        QuantidadeMovimento = movimento.Quantidade,
                        ValorMovimento = movimento.Valor,
                        ValorOriginalMovimento = movimento.Valor
                    });
                // Here too Union collapses the identical movement rows that a repeated key would
                // produce.
                movimentosAcumulados = movimentosAcumulados != null ? movimentosAcumulados.Union(movimentos) : movimentos;
            }

            // With no keys, both this lookup and the dictionary stay null. The final loop then has
            // no iterations, so neither is dereferenced, and an empty list is returned.
            var movimentosAgrupados = movimentosAcumulados == null ? null : movimentosAcumulados.ToLookup(i => (i.IdLocalDeArmazenagem, i.IdItemDeEstoque, i.NumeroDoLote));

            // Walks the keys in caller order. A key repeated in chaves produces a card each time,
            // built from the same balance and movements.
            foreach (var chave in chaves)
            {
                var chaveAtual = (chave.IdLocalDeArmazenagem, chave.IdItemDeEstoque, chave.NumeroDoLote);

                // A key with no movement before dataInicial is absent from the dictionary, so its
                // card opens at zero quantity and zero value.
                var saldoInicial = saldosIniciaisAcumuladosAgrupados.ContainsKey(chaveAtual) ? saldosIniciaisAcumuladosAgrupados[chaveAtual] : null;

                var itens =
                    from movimento in movimentosAgrupados[chaveAtual]
                    orderby movimento.DataReferencia, movimento.Natureza, movimento.Id
                    select movimento;

                var ficha = new FichaDeEstoqueBO
                    {
                        DataInicial = dataInicial,
                        IdItemDeEstoque = chave.IdItemDeEstoque,
                        IdLocalDeArmazenagem = chave.IdLocalDeArmazenagem,
                        NumeroDoLote = chave.NumeroDoLote,
                        QuantidadeInicial = saldoInicial == null ? 0 : saldoInicial.Quantidade,
                        ValorInicial = saldoInicial == null ? 0 : saldoInicial.Valor,
                        Itens = itens.ToList()
                    };

                ficha.CalculaSaldos();

                fichas.Add(ficha);
            }

            return fichas;
        }

        /// <summary>
        /// Persists the movement BOs a card exposes through a new Context.Repositorio created for
        /// this call. A card with a null or empty MovimentosDeEstoque returns before any context is
        /// created.
        /// </summary>
        public void SalvaFicha(FichaDeEstoqueBO ficha)
        {
            var movimentos = ficha.MovimentosDeEstoque;
            if (movimentos == null || !movimentos.Any())
                return;

            var context = new Context.Repositorio();
            context.MovimentosDeEstoque.SalvaMovimentos(ficha.MovimentosDeEstoque);
        }

        /// <summary>
        /// Gathers the movements of all cards into one list and saves them with a single
        /// SalvaMovimentos call on one new context. Cards without movements are skipped.
        /// </summary>
        public void SalvaFichas(IEnumerable<FichaDeEstoqueBO> fichas)
        {
            var movimentos = new List<MovimentoDeEstoqueBO>();

            foreach (var ficha in fichas)
            {
                var movimentosAtuais = ficha.MovimentosDeEstoque;
                if (movimentosAtuais == null || !movimentosAtuais.Any())
                    continue;

                movimentos.AddRange(movimentosAtuais);
            }

            // When no card had movements, no context is created and nothing is saved.
            if (movimentos.Any())
            {
                var context = new Context.Repositorio();
                context.MovimentosDeEstoque.SalvaMovimentos(movimentos);
            }
        }
    }
}
