/*
 * Assembles a listing of outgoing invoices. Each ListaNotas overload filters notes, their line
 * items, their faturas and their receivable accounts by one scope, then folds the items and
 * receipts into per-note totals. Items, faturas and accounts are grouped into lookups keyed by
 * note id, so a note with no matching rows reads an empty group and gets zero sums and empty id
 * lists. Notes of the NotaFiscal type take received and duplicate amounts from faturas, and every
 * other type takes them from receivable accounts. After the per-note loop, Normaliza runs on the
 * DTO, and then name dictionaries are built from the same item list.
 */
using Constants.VO;
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.interfaces;
using System;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class NotasFiscaisDeSaidaReader : BasicReader
    {
        /// <summary>
        /// Created with each reader instance and used here only to fetch the ids of the companies
        /// the caller may see.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Row shape for one line item. It repeats its note's company, registration, client and
        /// emission date, so items can be filtered by the same criteria as notes without a join.
        /// </summary>
        private class Item
        {
            public int IdNota { get; set; }
            public int IdEmpresa { get; set; }
            /// <summary>
            /// Nullable here, unlike in Fatura and ContaAReceberDeNotaFiscalFatura. The filters
            /// must therefore check for a value before matching it against registration ids.
            /// </summary>
            public int? IdInscricaoEstadual { get; set; }
            public int IdCliente { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public decimal? ValorLiquidoConfirmado { get; set; }
            public decimal Quantidade { get; set; }
            public decimal? QuantidadeConfirmada { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public int? IdProduto { get; set; }
            public string NomeDoProduto { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public int? IdContrato { get; set; }
            public string NumeroDoContrato { get; set; }
            public int? Cfop { get; set; }
        }

        /// <summary>
        /// Row shape for one fatura tied to a note. Its exit date, not the note's emission date,
        /// decides whether it falls inside the period.
        /// </summary>
        private class Fatura
        {
            public int IdFatura { get; set; }
            public int IdNota { get; set; }
            public int IdEmpresa { get; set; }
            public int IdCliente { get; set; }
            public int IdInscricaoEstadual { get; set; }
            public DateTime DataDeSaida { get; set; }
            public decimal ValorTotalLiquido { get; set; }
            public decimal ValorRecebido { get; set; }
            public DateTime? DataRecebimento { get; set; }
        }

        /// <summary>
        /// Row shape for a receivable account tied to a note. It supplies the received and total
        /// amounts for notes whose type is not NotaFiscal.
        /// </summary>
        private class ContaAReceberDeNotaFiscalFatura
        {
            public int IdNota { get; set; }
            public int IdContaAReceber { get; set; }
            public int IdEmpresa { get; set; }
            public int IdInscricaoEstadual { get; set; }
            public int IdCliente { get; set; }
            public DateTime DataDeSaida { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal ValorRecebido { get; set; }
            public DateTime? DataRecebimento { get; set; }
        }

        /// <summary>
        /// Applies the optional filters and computes every per-note field, including the confirmed
        /// quantity, storage locations and latest receipt date. The two overloads below leave those
        /// fields unset.
        /// </summary>
        public NotasFiscaisDeSaidaDTO ListaNotas(FiltroDeNotasFiscaisDeSaidaDTO filtro)
        {
            var dto = new NotasFiscaisDeSaidaDTO();

            var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // The company scope is the intersection of the allowed ids and the requested ones, so
            // a request cannot widen it. For example, allowed {1,2,3} with requested {2,5} gives
            // {2}. When company filtering is off, all allowed ids are used.
            var idsEmpresas = filtro.IsFiltrarEmpresas ? idsEmpresasPermitidas.Where(id => filtro.IdsEmpresas.Contains(id)).ToList() : idsEmpresasPermitidas.ToList();

            // Each optional criterion is written as "flag off or condition holds". Emission is
            // truncated to its day, so a note issued late on the final day still passes, because
            // any moment is at least its own date.
            var notas = QueryNotas.Where(nota => idsEmpresas.Contains(nota.IdEmpresa) && (!filtro.Periodo.ConsiderarDataInicial || (nota.DataDeEmissao.Date >= filtro.Periodo.DataInicial)) && (!filtro.Periodo.ConsiderarDataFinal || (nota.DataDeEmissao.Date <= filtro.Periodo.DataFinal)) && (!filtro.IsFiltrarInscricoesEstaduais || (filtro.IdsInscricoesEstaduais.Contains(nota.IdInscricaoEstadual))) && (!filtro.IsFiltrarClientes || (filtro.IdsClientes.Contains(nota.IdCliente))));
            dto.Notas = notas.ToList();

            // When registrations are filtered, an item with no registration id is dropped rather
            // than matched. Its note can then pass while the item is missing from the note's
            // totals.
            var itens = QueryItens.Where(item => idsEmpresas.Contains(item.IdEmpresa) && (!filtro.Periodo.ConsiderarDataInicial || (item.DataDeEmissao.Date >= filtro.Periodo.DataInicial)) && (!filtro.Periodo.ConsiderarDataFinal || (item.DataDeEmissao.Date <= filtro.Periodo.DataFinal)) && (!filtro.IsFiltrarInscricoesEstaduais || ((item.IdInscricaoEstadual != null) && filtro.IdsInscricoesEstaduais.Contains(item.IdInscricaoEstadual.Value))) && (!filtro.IsFiltrarClientes || (filtro.IdsClientes.Contains(item.IdCliente))));
            var listaItens = itens.ToList();
            // Materialised once and reused both for the per-note lookup and for the name
            // dictionaries built after the loop.
            var itensPorNota = listaItens.ToLookup(i => i.IdNota);

            // Faturas are filtered by their own exit date. A fatura dated outside the period is
            // therefore absent even when its note is inside it.
            var faturas = QueryFaturas.Where(fatura => idsEmpresas.Contains(fatura.IdEmpresa) && (!filtro.IsFiltrarClientes || (filtro.IdsClientes.Contains(fatura.IdCliente))) && (!filtro.IsFiltrarInscricoesEstaduais || (filtro.IdsInscricoesEstaduais.Contains(fatura.IdInscricaoEstadual))) && (!filtro.Periodo.ConsiderarDataInicial || (fatura.DataDeSaida.Date >= filtro.Periodo.DataInicial)) && (!filtro.Periodo.ConsiderarDataFinal || (fatura.DataDeSaida.Date <= filtro.Periodo.DataFinal)));
            var faturasPorNota = faturas.ToLookup(f => f.IdNota);

            // Uses the same criteria and exit-date rule as the faturas, so both receipt sources
            // cover the same scope.
            var contasAReceber = QueryContasAReceber.Where(contaAReceber => idsEmpresas.Contains(contaAReceber.IdEmpresa) && (!filtro.IsFiltrarClientes || (filtro.IdsClientes.Contains(contaAReceber.IdCliente))) && (!filtro.IsFiltrarInscricoesEstaduais || (filtro.IdsInscricoesEstaduais.Contains(contaAReceber.IdInscricaoEstadual))) && (!filtro.Periodo.ConsiderarDataInicial || (contaAReceber.DataDeSaida.Date >= filtro.Periodo.DataInicial)) && (!filtro.Periodo.ConsiderarDataFinal || (contaAReceber.DataDeSaida.Date <= filtro.Periodo.DataFinal)));
            var contasAReceberPorNota = contasAReceber.ToLookup(c => c.IdNota);

            foreach (var nota in dto.Notas)
            {
                // Indexing a lookup with an id it lacks yields an empty sequence rather than
                // throwing. A note without items gets zero sums and empty lists.
                var itensDaNota = itensPorNota[nota.Id];

                // Items with no confirmed value are skipped instead of counted as zero. The result
                // is 0 when none of them has a value.
                nota.QuantidadeConfirmada = itensDaNota.Where(i => i.QuantidadeConfirmada.HasValue).Sum(i => i.QuantidadeConfirmada.Value);
                nota.ValorLiquidoConfirmado = itensDaNota.Where(i => i.ValorLiquidoConfirmado.HasValue).Sum(i => i.ValorLiquidoConfirmado.Value);
                nota.IdsProdutos = itensDaNota.Where(i => i.IdProduto.HasValue).Select(i => i.IdProduto.Value).Distinct().ToList();
                nota.IdsLocaisDeArmazenagem = itensDaNota.Where(i => i.IdLocalDeArmazenagem.HasValue).Select(i => i.IdLocalDeArmazenagem.Value).Distinct().ToList();
                // Null counts as a distinct abbreviation here. Items "kg" and null give two
                // entries, so no common unit is reported.
                var siglasDasUnidadesDeMedida = itensDaNota.Select(i => i.AbreviaturaDaUnidadeDeMedida).Distinct().ToList();
                // A unit is reported only when all items share exactly one abbreviation. Mixed
                // units, or no items at all, leave it null.
                nota.AbreviaturaDaUnidadeDeMedida = (siglasDasUnidadesDeMedida.Count == 1) ? siglasDasUnidadesDeMedida.First() : null;
                // Quantities are summed only under a single unit, because adding different units
                // would be meaningless. Items 10 kg and 5 kg give 15; items 10 kg and 2 t give
                // null.
                nota.Quantidade = (nota.AbreviaturaDaUnidadeDeMedida != null) ? itensDaNota.Sum(i => i.Quantidade) : (decimal?)null;
                nota.IdsContratos = itensDaNota.Where(i => i.IdContrato.HasValue).Select(i => i.IdContrato.Value).Distinct().ToList();
                nota.Cfops = itensDaNota.Where(i => i.Cfop.HasValue).Select(i => i.Cfop.Value).Distinct().ToList();

                // The note type picks the receipt source: faturas for NotaFiscal, receivable
                // accounts for all other types.
                if (nota.NomeDoTipo == TipoDeNotaFiscalDeSaidaVO.NotaFiscal.Nome)
                {
                    var faturasDaNota = faturasPorNota[nota.Id];
                    // One fatura fills the single id and several fill the id list. With none,
                    // neither field is assigned.
                    if (faturasDaNota.Count() == 1)
                    {
                        nota.IdFatura = faturasDaNota.First().IdFatura;
                    }
                    else if (faturasDaNota.Count() > 1)
                    {
                        nota.IdsFaturas = faturasDaNota.Select(f => f.IdFatura).ToList();
                    }
                    // Max over nullable dates ignores nulls, so this is the latest receipt among
                    // the faturas. The Any guard makes the result null when none has been
                    // received.
                    nota.DataRecebimento = faturasDaNota.Any(f => f.DataRecebimento.HasValue) ? faturasDaNota.Max(f => f.DataRecebimento) : null;
                    // Both totals sum over the whole group. Two faturas of 100 and 50 with 100
                    // received give 150 in duplicates and 100 received.
                    nota.ValorRecebido = faturasDaNota.Sum(f => f.ValorRecebido);
                    nota.ValorTotalDasDuplicatas = faturasDaNota.Sum(f => f.ValorTotalLiquido);
                }
                else
                {
                    // Same aggregation as for faturas, but with the account's ValorTotal as the
                    // duplicate amount. No single or multiple fatura id is set on this path.
                    var contasAReceberDaNota = contasAReceberPorNota[nota.Id];
                    nota.DataRecebimento = contasAReceberDaNota.Any(c => c.DataRecebimento.HasValue) ? contasAReceberDaNota.Max(c => c.DataRecebimento) : null;
                    nota.ValorRecebido = contasAReceberDaNota.Sum(c => c.ValorRecebido);
                    nota.ValorTotalDasDuplicatas = contasAReceberDaNota.Sum(c => c.ValorTotal);
                }
            }

            // Runs only after every note has its aggregated values, so it sees the final per-note
            // totals.
            dto.Normaliza();

            // Grouping by id and name together means each product id must always carry the same
            // name. If one id came with two names it would form two groups, and ToDictionary would
            // throw on the repeated key.
            var produtos = listaItens.Where(item => item.IdProduto.HasValue).GroupBy(item => new { item.IdProduto, item.NomeDoProduto }).Select(grupo => new NotasFiscaisDeSaidaDTO.Produto
            {
                Id = grupo.Key.IdProduto.Value,
                Nome = grupo.Key.NomeDoProduto
            });
            // Keyed by product id, so the ids collected in each note's IdsProdutos can be resolved
            // to names.
            dto.Produtos = produtos.ToDictionary(p => p.Id);

            // Built only by this overload, matching the IdsLocaisDeArmazenagem set only here. The
            // same one-name-per-id rule applies.
            var locaisDeArmazenagem = listaItens.Where(item => item.IdLocalDeArmazenagem.HasValue).GroupBy(item => new { item.IdLocalDeArmazenagem, item.NomeDoLocalDeArmazenagem }).Select(grupo => new NotasFiscaisDeSaidaDTO.LocalDeArmazenagem
            {
                Id = grupo.Key.IdLocalDeArmazenagem.Value,
                Nome = grupo.Key.NomeDoLocalDeArmazenagem
            });
            dto.LocaisDeArmazenagem = locaisDeArmazenagem.ToDictionary(p => p.Id);

            var contratos = listaItens.Where(item =>item.IdContrato.HasValue).GroupBy(item => new { item.IdContrato, item.NumeroDoContrato }).Select(grupo => new NotasFiscaisDeSaidaDTO.Contrato
            {
                Id = grupo.Key.IdContrato.Value,
                Numero = grupo.Key.NumeroDoContrato
            });
            // Contract numbers follow the same rule: one number per contract id, or the dictionary
            // build throws.
            dto.Contratos = contratos.ToDictionary(c => c.Id);

            return dto;
        }

        /// <summary>
        /// Scoped to one registration and one client. It applies no company check, and its period
        /// bounds are always applied with no Considerar flags.
        /// </summary>
        public NotasFiscaisDeSaidaDTO ListaNotas(int idInscricaoEstadual, int idCliente, PeriodoDTO periodo)
        {
            var dto = new NotasFiscaisDeSaidaDTO();

            var notas = QueryNotas.Where(n => n.IdInscricaoEstadual == idInscricaoEstadual);
            notas = notas.Where(n => n.IdCliente == idCliente);
            // Both bounds compare whole days. The start drops the time of DataInicial, and the end
            // admits anything before the next midnight.
            notas = notas.Where(n => n.DataDeEmissao.Date >= periodo.DataInicial.Date);
            // Example: DataFinal on the 10th at any time gives a limit of the 11th at 00:00, so
            // the whole 10th is included.
            notas = notas.Where(n => n.DataDeEmissao.Date < (periodo.DataFinal.AddDays(1).Date));
            // Keeps authorised notes and notes that carry no NFe situation at all.
            notas = notas.Where(n => (n.SituacaoNFe == null) || (n.SituacaoNFe == "Autorizada"));
            dto.Notas = notas.ToList();

            var itens = QueryItens.Where(i => i.IdInscricaoEstadual == idInscricaoEstadual);
            itens = itens.Where(n => n.IdCliente == idCliente);
            // Items compare the full timestamp against DataInicial, not the day. Their per-note
            // totals depend on DataInicial carrying no time of day.
            itens = itens.Where(n => n.DataDeEmissao >= periodo.DataInicial);
            itens = itens.Where(n => n.DataDeEmissao < periodo.DataFinal.AddDays(1));
            var listaItens = itens.ToList();
            var itensPorNota = listaItens.ToLookup(i => i.IdNota);

            // Faturas here honour the Considerar flags. The start bound uses the full timestamp
            // and the end bound uses whole days.
            var faturas = QueryFaturas.Where(fatura => fatura.IdInscricaoEstadual == idInscricaoEstadual && fatura.IdCliente == idCliente && (!periodo.ConsiderarDataInicial || (fatura.DataDeSaida >= periodo.DataInicial)) && (!periodo.ConsiderarDataFinal || (fatura.DataDeSaida.Date <= periodo.DataFinal.Date)));
            var faturasPorNota = faturas.ToLookup(f => f.IdNota);

            // Receivable accounts ignore the Considerar flags and always apply both bounds,
            // comparing the exit day with the period dates as given.
            var contasAReceber = QueryContasAReceber.Where(contaAReceber => contaAReceber.IdCliente == idCliente && contaAReceber.IdInscricaoEstadual == idInscricaoEstadual && contaAReceber.DataDeSaida.Date >= periodo.DataInicial && contaAReceber.DataDeSaida.Date <= periodo.DataFinal);
            var contasAReceberPorNota = contasAReceber.ToLookup(c => c.IdNota);

            foreach (var nota in dto.Notas)
            {
                var itensDaNota = itensPorNota[nota.Id];
                // Confirmed quantity, storage locations and receipt date are not computed in this
                // overload.
                nota.ValorLiquidoConfirmado = itensDaNota.Where(i => i.ValorLiquidoConfirmado.HasValue).Sum(i => i.ValorLiquidoConfirmado.Value);
                nota.IdsProdutos = itensDaNota.Where(i => i.IdProduto.HasValue).Select(i => i.IdProduto.Value).Distinct().ToList();
                var siglasDasUnidadesDeMedida = itensDaNota.Select(i => i.AbreviaturaDaUnidadeDeMedida).Distinct().ToList();
                nota.AbreviaturaDaUnidadeDeMedida = (siglasDasUnidadesDeMedida.Count == 1) ? siglasDasUnidadesDeMedida.First() : null;
                nota.Quantidade = (nota.AbreviaturaDaUnidadeDeMedida != null) ? itensDaNota.Sum(i => i.Quantidade) : (decimal?)null;
                nota.IdsContratos = itensDaNota.Where(i => i.IdContrato.HasValue).Select(i => i.IdContrato.Value).Distinct().ToList();
                nota.Cfops = itensDaNota.Where(i => i.Cfop.HasValue).Select(i => i.Cfop.Value).Distinct().ToList();

                if (nota.NomeDoTipo == TipoDeNotaFiscalDeSaidaVO.NotaFiscal.Nome)
                {
                    var faturasDaNota = faturasPorNota[nota.Id];
                    // Same single-or-many fatura rule as in the filter overload. No fatura leaves
                    // both fields unassigned.
                    if (faturasDaNota.Count() == 1)
                    {
                        nota.IdFatura = faturasDaNota.First().IdFatura;
                    }
                    else if (faturasDaNota.Count() > 1)
                    {
                        nota.IdsFaturas = faturasDaNota.Select(f => f.IdFatura).ToList();
                    }
                    nota.ValorRecebido = faturasDaNota.Sum(f => f.ValorRecebido);
                    nota.ValorTotalDasDuplicatas = faturasDaNota.Sum(f => f.ValorTotalLiquido);
                }
                else
                {
                    var contasAReceberDaNota = contasAReceberPorNota[nota.Id];
                    nota.ValorRecebido = contasAReceberDaNota.Sum(c => c.ValorRecebido);
                    nota.ValorTotalDasDuplicatas = contasAReceberDaNota.Sum(c => c.ValorTotal);
                }
            }

            dto.Normaliza();

            var produtos = listaItens.Where(i => i.IdProduto.HasValue).GroupBy(item => new { item.IdProduto, item.NomeDoProduto }).Select(grupo => new NotasFiscaisDeSaidaDTO.Produto
            {
                Id = grupo.Key.IdProduto.Value,
                Nome = grupo.Key.NomeDoProduto
            });
            dto.Produtos = produtos.ToDictionary(p => p.Id);

            // Only products and contracts are indexed here. No storage-location dictionary is
            // built.
            var contratos = listaItens.Where(i =>i.IdContrato.HasValue).GroupBy(item => new { item.IdContrato, item.NumeroDoContrato }).Select(grupo => new NotasFiscaisDeSaidaDTO.Contrato
            {
                Id = grupo.Key.IdContrato.Value,
                Numero = grupo.Key.NumeroDoContrato
            });
            dto.Contratos = contratos.ToDictionary(c => c.Id);

            return dto;
        }

        /// <summary>
        /// Scoped to one registration across all its clients. Unlike the client overload, it
        /// excludes notes with no NFe situation.
        /// </summary>
        public NotasFiscaisDeSaidaDTO ListaNotas(int idInscricaoEstadual, PeriodoDTO periodo)
        {
            var dto = new NotasFiscaisDeSaidaDTO();

            // Bounds compare whole days on both sides, so the final day is included at any time.
            var notas = QueryNotas.Where(n => n.IdInscricaoEstadual == idInscricaoEstadual && n.DataDeEmissao.Date >= periodo.DataInicial.Date && n.DataDeEmissao.Date <= periodo.DataFinal.Date && n.SituacaoNFe == "Autorizada");
            dto.Notas = notas.ToList();

            // Items use the same day-based bounds as the notes, so each listed note sees all of
            // its items in range.
            var itens = QueryItens.Where(i => i.IdInscricaoEstadual == idInscricaoEstadual && i.DataDeEmissao.Date >= periodo.DataInicial.Date && i.DataDeEmissao.Date <= periodo.DataFinal.Date);
            var listaItens = itens.ToList();
            var itensPorNota = listaItens.ToLookup(i => i.IdNota);

            // Faturas keep the flag-dependent bounds, with the start compared as a full timestamp.
            var faturas = QueryFaturas.Where(fatura => fatura.IdInscricaoEstadual == idInscricaoEstadual && (!periodo.ConsiderarDataInicial || (fatura.DataDeSaida >= periodo.DataInicial)) && (!periodo.ConsiderarDataFinal || (fatura.DataDeSaida.Date <= periodo.DataFinal.Date)));
            var faturasPorNota = faturas.ToLookup(f => f.IdNota);

            // Receivable accounts apply both bounds unconditionally, as in the client overload.
            var contasAReceber = QueryContasAReceber.Where(contaAReceber => contaAReceber.IdInscricaoEstadual == idInscricaoEstadual && contaAReceber.DataDeSaida.Date >= periodo.DataInicial && contaAReceber.DataDeSaida.Date <= periodo.DataFinal);
            var contasAReceberPorNota = contasAReceber.ToLookup(c => c.IdNota);

            foreach (var nota in dto.Notas)
            {
                var itensDaNota = itensPorNota[nota.Id];

                nota.ValorLiquidoConfirmado = itensDaNota.Where(i => i.ValorLiquidoConfirmado.HasValue).Sum(i => i.ValorLiquidoConfirmado.Value);
                nota.IdsProdutos = itensDaNota.Where(i => i.IdProduto.HasValue).Select(i => i.IdProduto.Value).Distinct().ToList();
                var siglasDasUnidadesDeMedida = itensDaNota.Select(i => i.AbreviaturaDaUnidadeDeMedida).Distinct().ToList();
                nota.AbreviaturaDaUnidadeDeMedida = (siglasDasUnidadesDeMedida.Count == 1) ? siglasDasUnidadesDeMedida.First() : null;
                nota.Quantidade = (nota.AbreviaturaDaUnidadeDeMedida != null) ? itensDaNota.Sum(i => i.Quantidade) : (decimal?)null;
                nota.IdsContratos = itensDaNota.Where(i => i.IdContrato.HasValue).Select(i => i.IdContrato.Value).Distinct().ToList();
                nota.Cfops = itensDaNota.Where(i => i.Cfop.HasValue).Select(i => i.Cfop.Value).Distinct().ToList();

                if (nota.NomeDoTipo == TipoDeNotaFiscalDeSaidaVO.NotaFiscal.Nome)
                {
                    var faturasDaNota = faturasPorNota[nota.Id];
                    if (faturasDaNota.Count() == 1)
                    {
                        nota.IdFatura = faturasDaNota.First().IdFatura;
                    }
                    else if (faturasDaNota.Count() > 1)
                    {
                        nota.IdsFaturas = faturasDaNota.Select(f => f.IdFatura).ToList();
                    }
                    nota.ValorRecebido = faturasDaNota.Sum(f => f.ValorRecebido);
                    nota.ValorTotalDasDuplicatas = faturasDaNota.Sum(f => f.ValorTotalLiquido);
                }
                else
                {
                    var contasAReceberDaNota = contasAReceberPorNota[nota.Id];
                    nota.ValorRecebido = contasAReceberDaNota.Sum(c => c.ValorRecebido);
                    nota.ValorTotalDasDuplicatas = contasAReceberDaNota.Sum(c => c.ValorTotal);
                }
            }

            dto.Normaliza();

            // As above, each product id must come with a single name, or ToDictionary throws on
            // the repeated key.
            var produtos = listaItens.Where(i => i.IdProduto.HasValue).GroupBy(item => new { item.IdProduto, item.NomeDoProduto }).Select(grupo => new NotasFiscaisDeSaidaDTO.Produto
            {
                Id = grupo.Key.IdProduto.Value,
                Nome = grupo.Key.NomeDoProduto
            });
            dto.Produtos = produtos.ToDictionary(p => p.Id);

            var contratos = listaItens.Where(i => i.IdContrato.HasValue).GroupBy(item => new { item.IdContrato, item.NumeroDoContrato }).Select(grupo => new NotasFiscaisDeSaidaDTO.Contrato
            {
                Id = grupo.Key.IdContrato.Value,
                Numero = grupo.Key.NumeroDoContrato
            });
            // Contract numbers must be unique per id for this dictionary to build.
            dto.Contratos = contratos.ToDictionary(c => c.Id);

            return dto;
        }
    }
}
