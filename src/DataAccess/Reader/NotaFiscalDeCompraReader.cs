/*
 * Loads purchase invoices from the repository and turns them into DTOs for callers. Each public
 * query fetches the business object, maps it with adapta, and then attaches the transport
 * document, product classifications, referenced invoices and integrations found by the invoice id.
 * adapta copies the header, items and withholdings. It then works out accounting classifications
 * by matching the amounts of the linked accounting entry's credit and debit lines against the
 * invoice's discount, net value and item values. All queries on one reader instance share the
 * repositorio field.
 */
using Constants.VO;
using DataTransfer.DTO;
using DataTransfer.Factory;
using Domain.Compras;
using Infra.Type;
using System;
using System.Collections.Generic;
using System.Linq;
using static DataTransfer.DTO.NotaFiscalDeCompraDTO;

namespace DataAccess.Reader
{
    public partial class NotaFiscalDeCompraReader : BasicReader
    {
        /// <summary>
        /// One repository per reader instance, used by every query method; loaded invoices get this
        /// same instance through Repositorio or Associa.
        /// </summary>
        readonly Context.Repositorio repositorio = new Context.Repositorio();

        /// <summary>
        /// Projection of integration rows into DTOs; it stays an unexecuted query until a caller
        /// filters it by IdNota and calls ToList.
        /// </summary>
        public IQueryable<Integracao> QueryIntegracoes
        {
            get
            {
                var query =
                    from integracao in Db.GetTable<Domain.entity.IntegracaoDeNotaFiscalDeFornecedor>()
                    select new Integracao
                    {
                        Id = integracao.Id,
                        IdNota = integracao.IdNotaFiscal,
                        IdObjeto = integracao.IdObjeto,
                        TipoDeIntegracao = integracao.TipoDeIntegracao,
                        Valor = integracao.Valor,
                    };

                return query;
            }
        }

        /// <summary>
        /// Returns null when no invoice has this id; otherwise returns a DTO filled with the mapped
        /// data and the related collections, each fetched by its own query.
        /// </summary>
        public NotaFiscalDeCompraDTO ConsultaNota(int idNota)
        {
            var nota = repositorio.NotasFiscaisDeCompra.ConsultaNota(idNota, repositorio);

            if (nota == null)
                return null;

            // The repository is attached before adapta runs, since adapta reads the BO's related
            // objects such as Fornecedor, Itens and Retencoes.
            nota.Repositorio = repositorio;

            // adapta has to come first, because the classification step below reads dtoNota.Itens.
            var dtoNota = adapta(nota);

            // The literal names the kind of document the transport record is tied to; ListaNotas
            // and both ConsultaNota overloads pass the same text.
            dtoNota.ConhecimentoDeTransporte =
                new ConhecimentoDeTransporteReader().ConsultaConhecimento("Nota Fiscal de Fornecedor", nota.Id);

            // This is a deferred query over the items, so it is enumerated by Any and again by
            // Lista; the same classification id appears once per item that uses it.
            var idsClassificacoesDeProdutos = dtoNota.Itens.Where(i => i.IdClassificacaoDeProduto.HasValue)
                .Select(i => i.IdClassificacaoDeProduto.Value);
            // When no item has a product classification, the classification reader is not called
            // at all.
            if (idsClassificacoesDeProdutos.Any())
            {
                var classificacoes = new ClassificacaoDeProdutoReader().Lista(idsClassificacoesDeProdutos);
                carregaClassificacoesDeProdutos(dtoNota, classificacoes);
            }

            dtoNota.NotasReferenciadas = QueryNotasReferenciadas
                .Where(n => n.IdNota == idNota)
                .ToList();

            dtoNota.Integracoes = QueryIntegracoes
                .Where(i => i.IdNota == idNota)
                .ToList();

            return dtoNota;
        }

        /// <summary>
        /// Same enrichment as the id overload, but the invoice is located by access key, supplier,
        /// number and series, so the related queries below filter by nota.Id taken from the loaded
        /// invoice.
        /// </summary>
        public NotaFiscalDeCompraDTO ConsultaNota(string chaveDeAcesso, int idFornecedor, int numeroDaNota, string serieDaNota)
        {
            var nota = repositorio.NotasFiscaisDeCompra.ConsultaNota(chaveDeAcesso, idFornecedor, numeroDaNota, serieDaNota);

            if (nota == null)
                return null;

            nota.Repositorio = repositorio;

            var dtoNota = adapta(nota);

            dtoNota.ConhecimentoDeTransporte =
                new ConhecimentoDeTransporteReader().ConsultaConhecimento("Nota Fiscal de Fornecedor", nota.Id);

            var idsClassificacoesDeProdutos = dtoNota.Itens.Where(i => i.IdClassificacaoDeProduto.HasValue)
                .Select(i => i.IdClassificacaoDeProduto.Value);
            if (idsClassificacoesDeProdutos.Any())
            {
                var classificacoes = new ClassificacaoDeProdutoReader().Lista(idsClassificacoesDeProdutos);
                carregaClassificacoesDeProdutos(dtoNota, classificacoes);
            }

            dtoNota.NotasReferenciadas = QueryNotasReferenciadas
                .Where(n => n.IdNota == nota.Id)
                .ToList();

            dtoNota.Integracoes = QueryIntegracoes
                .Where(i => i.IdNota == nota.Id)
                .ToList();

            return dtoNota;
        }

        /// <summary>
        /// Loads every requested invoice in one repository call and associates them all with the
        /// shared repository, instead of setting Repositorio one at a time. Each invoice then still
        /// runs its own transport, classification, referenced-invoice and integration queries, so
        /// the number of queries grows with the number of invoices.
        /// </summary>
        public List<NotaFiscalDeCompraDTO> ListaNotas(IEnumerable<int> idsNotas)
        {
            var notasFiscaisDeCompra = repositorio.NotasFiscaisDeCompra.ListaNotas(idsNotas);

            repositorio.Associa(notasFiscaisDeCompra);

            var notasDTO = new List<NotaFiscalDeCompraDTO>();

            foreach (var nota in notasFiscaisDeCompra)
            {
                var dtoNota = adapta(nota);
                // The DTO is added before it is enriched; since the list holds the same object,
                // the assignments below still show up in the returned list.
                notasDTO.Add(dtoNota);

                dtoNota.ConhecimentoDeTransporte =
                    new ConhecimentoDeTransporteReader().ConsultaConhecimento("Nota Fiscal de Fornecedor", nota.Id);

                var idsClassificacoesDeProdutos = dtoNota.Itens.Where(i => i.IdClassificacaoDeProduto.HasValue)
                    .Select(i => i.IdClassificacaoDeProduto.Value);
                if (idsClassificacoesDeProdutos.Any())
                {
                    var classificacoes = new ClassificacaoDeProdutoReader().Lista(idsClassificacoesDeProdutos);
                    carregaClassificacoesDeProdutos(dtoNota, classificacoes);
                }

                dtoNota.NotasReferenciadas = QueryNotasReferenciadas
                    .Where(n => n.IdNota == nota.Id)
                    .ToList();

                dtoNota.Integracoes = QueryIntegracoes
                    .Where(i => i.IdNota == nota.Id)
                    .ToList();
            }

            return notasDTO;
        }

        /// <summary>
        /// Copies the BO into a new DTO. Fornecedor, Fornecedor.Municipio and its Estado, Empresa,
        /// Itens and Retencoes are read without null checks, so they must be present. Contabilizada
        /// is the text "Sim" or "Não", depending on whether an accounting entry exists, and
        /// IdAnoAgricola falls back to 0 when there is none.
        /// </summary>
        NotaFiscalDeCompraDTO adapta(NotaFiscalDeCompraBO notaBO)
        {
            var notaDTO = new NotaFiscalDeCompraDTO
            {
                CepRemetente = notaBO.Fornecedor.Cep,
                ChaveDeAcesso = notaBO.ChaveDeAcesso,
                CnpjCpfDoFornecedor = notaBO.Fornecedor.CnpjCpf,
                CnpjRemetente = notaBO.Remetente?.Cnpj,
                CpfRemetente = notaBO.Remetente?.Cpf,
                CodigoDocumentoFiscalIcms = notaBO.CodigoDocumentoFiscalIcms,
                CodigoIbgeDoMunicipioDoRemetente = notaBO.Fornecedor.Municipio.CodigoIBGE,
                Contabilizada = notaBO.LancamentoContabil == null ? "Não" : "Sim",
                DataDeEmissao = notaBO.DataDeEmissao,
                DataDeEntrada = notaBO.DataDeEntrada,
                DataDeVencimento = notaBO.DataDeVencimento,
                DescricaoDaNotaDeDebito = notaBO.NotaDeDebito == null ? null :
                    $"{notaBO.NotaDeDebito.Id} - {notaBO.NotaDeDebito.Cliente.Nome}",
                DescricaoDaPesagem = notaBO.Pesagem?.Descricao,
                Empresa = notaBO.Empresa.AsEmpresaDTO,
                Id = notaBO.Id,
                IdAnoAgricola = notaBO.LancamentoContabil == null ? 0 : notaBO.LancamentoContabil.IdAnoAgricola,
                IdArquivoPdf = notaBO.IdArquivoPdf,
                IdArquivoRSE = notaBO.IdArquivoRSE,
                IdArquivoXml = notaBO.IdArquivoXml,
                IdEmpresa = notaBO.IdEmpresa,
                IdFornecedor = notaBO.IdFornecedor,
                IdInscricaoEstadual = notaBO.IdInscricaoEstadual,
                IdNotaDeDebito = notaBO.IdNotaDeDebito,
                IdPesagem = notaBO.IdPesagem,
                IdRemetente = notaBO.IdRemetente,
                IdTipoDeEntrada = notaBO.IdTipoDeEntrada,
                IdUnidadeDeNegocio = notaBO.IdUnidadeDeNegocio,
                InscricaoEstadualDoFornecedor = notaBO.Fornecedor?.InscricaoEstadual,
                InscricaoEstadualRemetente = notaBO.Remetente?.InscricaoEstadual,
                LancamentoContabil = notaBO.LancamentoContabil?.AsLancamentoContabilDTO,
                ModalidadeFrete = notaBO.ModalidadeFrete,
                NaturezaDaOperacao = notaBO.NaturezaDaOperacao,
                NumeroDaInscricaoEstadual = notaBO.InscricaoEstadual?.Numero,
                NomeDaUnidadeDeNegocio = notaBO.UnidadeDeNegocio?.Nome,
                NomeDoAnoAgricola = notaBO.LancamentoContabil?.AnoAgricola?.AnoFormatado,
                NomeDoFornecedor = notaBO.Fornecedor?.Nome,
                NomeDoMunicipioDoRemetente = notaBO.Fornecedor.Municipio.Nome,
                NomeFantasiaDoFornecedor = notaBO.Fornecedor?.NomeFantasia,
                NomeRemetente = notaBO.Remetente?.Nome,
                NumeroNotaFiscal = notaBO.NumeroNotaFiscal,
                Observacao = notaBO.Observacao,
                InformacoesComplementares = notaBO.InformacoesComplementares,
                SerieNotaFiscal = notaBO.SerieNotaFiscal,
                SiglaDoEstadoDeDestino = notaBO.SiglaDoEstadoDeDestino,
                SiglaDoEstadoDoRemetente = notaBO.Fornecedor.Municipio.Estado.Sigla,
                Tag1 = notaBO.Tag1,
                TimeStamp = notaBO.TimeStamp,
                TipoDeOperacao = notaBO.TipoDeOperacao,
                ValorDoDesconto = notaBO.ValorDoDesconto,
                ValorImpostosARecuperar = notaBO.ValorImpostosARecuperar,
                ValorIntegrado = notaBO.ValorIntegrado,
                ValorLiquido = notaBO.ValorLiquido,
                ValorLiquidoDosItens = notaBO.ValorLiquidoDosItens,
                ValorTotalDasRetencoesPersistidas = notaBO.ValorTotalDasRetencoesPersistidas,
                ValorTotalDosProdutos = notaBO.ValorTotalDosProdutos,
                VerificarOrdemDeCompra = notaBO.VerificarOrdemDeCompra,
                Itens = new ExtendedBindingList<Item>()
            };

            // Each item's ClassificacaoContabil starts from Clona of the BO item's classification;
            // carregaClassificacoesContabeisDosDebitos may overwrite it later. IdContaEstoque and
            // IdContaCustoDespesa dereference GrupoDeEstoque whenever ItemDeEstoque is present.
            // ItemDeImobilizado is built only when IdItemDeImobilizado has a value.
            foreach (var item in notaBO.Itens)
            {
                var novoItem = new Item
                {
                    CfopEntrada = item.CfopEntrada,
                    CfopSaida = item.CfopSaida,
                    ClassificacaoContabil = item.ClassificacaoContabil?.Clona(),
                    CodigoDoProduto = item.CodigoDoProduto,
                    CodigoExcecaoIpiDoProduto = item.ItemDeEstoque?.CodigoExcecaoIpi,
                    CodigoNcmDoProduto = item.ItemDeEstoque?.CodigoNcm,
                    DataDaNotaFiscal = item.DataDaNotaFiscal,
                    DescricaoCfopEntrada = item.CfopEntradaBO?.Nome,
                    Destino = item.Destino,
                    Especificacoes = item.Especificacoes,
                    GeraCreditoIcms = item.GeraCreditoIcms,
                    GeraCreditoIcmsSt = item.GeraCreditoIcmsSt,
                    GeraCreditoIpi = item.GeraCreditoIpi,
                    GTINDoProduto = item.ItemDeEstoque?.GTIN,
                    Cest = item.ItemDeEstoque?.Cest,
                    OrigemMercadoria = item.ItemDeEstoque?.OrigemMercadoria,
                    Id = item.Id,
                    IdClassificacaoDeProduto = item.IdClassificaoDeProduto,
                    IdCliente = item.IdCliente,
                    IdItem = item.IdItem,
                    IdItemDeOrdemDeCompra = item.IdItemDeOrdemDeCompra,
                    IdLocalDeArmazenagem = item.IdLocalDeArmazenagem,
                    IdLocalDeArmazenagemDeOrigem = item.IdLocalDeArmazenagemDeOrigem,
                    IdMoedaDaOrdemDeCompra = item.IdMoedaDaOrdemDeCompra,
                    IdNota = item.IdNota,
                    IdOrdemDeCompra = item.IdOrdemDeCompra,
                    IdUnidade = item.IdUnidade,
                    IdUnidadeDeMedidaDaOrdemDeCompra = item.IdUnidadeDeMedidaDaOrdemDeCompra,
                    IdContaEstoque = item.ItemDeEstoque?.GrupoDeEstoque.IdContaContabil,
                    IdContaCustoDespesa = item.ItemDeEstoque?.GrupoDeEstoque.IdCustoDespesa,
                    NomeDoItemDeEstoque = item.ItemDeEstoque?.Nome,
                    NomeDoLocalDeArmazenagem = item.NomeDoLocalDeArmazenagem,
                    NomeDoLocalDeArmazenagemDeOrigem = item.NomeDoLocalDeArmazenagemDeOrigem,
                    NumeroDoLote = item.NumeroDoLote,
                    NumeroDoPedido = item.NumeroDoPedido,
                    NumeroESerieDaNotaFiscal = item.NumeroESerieDaNotaFiscal,
                    Quantidade = item.Quantidade,
                    QuantidadeDescontos = item.QuantidadeDescontos,
                    QuantidadeLiquida = item.QuantidadeLiquida,
                    TimeStamp = item.TimeStamp,
                    AbreviaturaDaUnidade = item.UnidadeDeMedida?.Abreviatura,
                    FatorDeConversaoParaKg = item.UnidadeDeMedida?.FatorDeConversaoParaKg,
                    Valor = item.Valor,
                    ValorAcrescimosEDescontos = item.ValorAcrescimosEDescontos,
                    ValorDesconto = item.ValorDesconto,
                    ValorFinalLiquido = item.ValorFinalLiquido,
                    ValorFrete = item.ValorFrete,
                    ValorIcms = item.ValorIcms,
                    ValorIcmsSt = item.ValorIcmsSt,
                    ValorIpi = item.ValorIpi,
                    ValorLiquido = item.ValorLiquido,
                    ValorLiquidoEmMoedaEstrangeira = item.ValorLiquidoEmMoedaEstrangeira,
                    ValorNaoReembolsavel = item.ValorNaoReembolsavel,
                    ValorOutrasDespesas = item.ValorOutrasDespesas,
                    ValorRateioFrete = item.ValorRateioFrete,
                    ValorSeguro = item.ValorSeguro,
                    ValorUnitario = item.ValorUnitario,
                    ValorUnitarioMedioDaOrdemDeCompra = item.ValorUnitarioMedioDaOrdemDeCompra,

                    ValorPis = item.ValorPis,
                    ValorPisSt = item.ValorPisSt,
                    ValorCofins = item.ValorCofins,
                    ValorCofinsSt = item.ValorCofinsSt,

                    CstIcmsOrigem = item.CstIcmsOrigem,
                    CstIcmsDestino = item.CstIcmsDestino,
                    CstPis = item.CstPis,
                    CstCofins = item.CstCofins,

                    ValorBcIcms = item.ValorBcIcms,
                    ValorBcIcmsSt = item.ValorBcIcmsSt,
                    ValorBcPis = item.ValorBcPis,
                    ValorBcPisSt = item.ValorBcPisSt,
                    ValorBcCofins = item.ValorBcCofins,
                    ValorBcCofinsSt = item.ValorBcCofinsSt,

                    AliquotaIcms = item.AliquotaIcms,
                    AliquotaIcmsSt = item.AliquotaIcmsSt,
                    AliquotaPis = item.AliquotaPis,
                    AliquotaPisSt = item.AliquotaPisSt,
                    AliquotaCofins = item.AliquotaCofins,
                    AliquotaCofinsSt = item.AliquotaCofinsSt,

                    ItemDeImobilizado = item.IdItemDeImobilizado == null ? null : new ItemDeImobilizadoDTO
                    {
                        CodigoDeFrota = item.CodigoDeFrota,
                        Descricao = item.DescricaoDeItemDeImobilizado,
                        Especialidade = item.Especialidade,
                        Id = item.IdItemDeImobilizado.Value,
                        LeituraHorimetro = item.LeituraHorimetro,
                    },
                };

                notaDTO.Itens.Add(novoItem);
            }

            // Withholding totals and lines are copied one field at a time into new Retencao
            // objects.
            notaDTO.Retencoes = new RetencoesDeImpostos
            {
                PercentagemTotal = notaBO.Retencoes.PercentagemTotal,
                ValorDaBaseDeCalculo = notaBO.Retencoes.ValorDaBaseDeCalculo,
                ValorTotal = notaBO.Retencoes.ValorTotal,
                Itens = new List<Retencao>()
            };

            foreach (var retencao in notaBO.Retencoes.Itens)
            {
                var novaRetencao = new Retencao
                {
                    Id = retencao.Id,
                    IdNota = retencao.IdNota,
                    NomeDoImposto = retencao.NomeDoImposto,
                    Percentagem = retencao.Percentagem,
                    TimeStamp = retencao.TimeStamp,
                    Valor = retencao.Valor,
                };

                notaDTO.Retencoes.Itens.Add(novaRetencao);
            }

            // A discount classification is derived only when there is a nonzero discount, and only
            // Bonificacao entries get a credit classification. The debit step always runs and
            // returns early on its own for automatic-debit entry types.
            if (notaBO.ValorDoDesconto != 0)
                carregaClassificacaoContabilDoDesconto(notaBO, notaDTO);

            if (notaBO.TipoDeEntrada == TipoDeEntradaVO.Bonificacao)
                carregaClassificacaoContabilDoCredito(notaBO, notaDTO);

            carregaClassificacoesContabeisDosDebitos(notaBO, notaDTO);

            return notaDTO;
        }

        /// <summary>
        /// Finds the credit lines that account for the discount. It first looks for one credit
        /// equal to the whole discount. If there is none, it takes every credit smaller than the
        /// discount and uses them only if they add up to it exactly. Example: with a discount of
        /// 100 and credits 60, 40 and 500, no single credit matches, but 60 + 40 = 100, so both are
        /// used. With credits 60, 30 and 500 the sum is 90 and nothing is set.
        /// </summary>
        void carregaClassificacaoContabilDoDesconto(NotaFiscalDeCompraBO notaBO, NotaFiscalDeCompraDTO notaDTO)
        {
            if (notaBO.LancamentoContabil == null)
                return;

            var partidaDeCreditoDoDesconto = notaBO.LancamentoContabil.AsLancamentoContabilDTO.Creditos
                .FirstOrDefault(c => c.ValorCredito == notaBO.ValorDoDesconto);

            if (partidaDeCreditoDoDesconto != null)
            {
                notaDTO.ClassificacaoContabilDoDesconto = new ClassificacaoContabilFactory()
                    .Cria(notaBO.IdEmpresa.GetValueOrDefault(), partidaDeCreditoDoDesconto);

                return;
            }

            // ValorCredito is nullable; a null never satisfies the lifted < comparison, so every
            // line kept here has a value and the .Value in the Sum cannot fail.
            var partidasDeCreditos = notaBO.LancamentoContabil.AsLancamentoContabilDTO.Creditos
                .Where(c => c.ValorCredito < notaBO.ValorDoDesconto)
                .ToList();

            var valorDasPartidas = partidasDeCreditos.Sum(c => c.ValorCredito.Value);

            if (valorDasPartidas != notaBO.ValorDoDesconto)
                return;

            notaDTO.ClassificacaoContabilDoDesconto = new ClassificacaoContabilFactory()
                .Cria(notaBO.IdEmpresa.GetValueOrDefault(), partidasDeCreditos);
        }

        /// <summary>
        /// Same matching as the discount, applied to ValorLiquido for Bonificacao entries. Example:
        /// net 250 with credits 200, 50 and 900 uses the 200 and the 50. With credits 100 and 900
        /// it sets nothing, because 100 ≠ 250.
        /// </summary>
        void carregaClassificacaoContabilDoCredito(NotaFiscalDeCompraBO notaBO, NotaFiscalDeCompraDTO notaDTO)
        {
            if (notaBO.LancamentoContabil == null)
                return;

            var partidaDeCreditoDaNota = notaBO.LancamentoContabil.AsLancamentoContabilDTO.Creditos
                .FirstOrDefault(c => c.ValorCredito == notaBO.ValorLiquido);

            if (partidaDeCreditoDaNota != null)
            {
                notaDTO.ClassificacaoContabilDoCredito = new ClassificacaoContabilFactory()
                    .Cria(notaBO.IdEmpresa.GetValueOrDefault(), partidaDeCreditoDaNota);

                return;
            }

            var partidasDeCreditos = notaBO.LancamentoContabil.AsLancamentoContabilDTO.Creditos
                .Where(c => c.ValorCredito < notaBO.ValorLiquido)
                .ToList();

            var valorDasPartidas = partidasDeCreditos.Sum(c => c.ValorCredito.Value);

            if (valorDasPartidas != notaBO.ValorLiquido)
                return;

            notaDTO.ClassificacaoContabilDoCredito = new ClassificacaoContabilFactory()
                .Cria(notaBO.IdEmpresa.GetValueOrDefault(), partidasDeCreditos);
        }

        /// <summary>
        /// Assigns a debit classification to each item. Entry types with IsDebitoAutomatico are
        /// left untouched. Without an accounting entry, every item gets a classification built from
        /// its own ValorLiquido. With one, items are matched in this order: debit lines linked to
        /// the item's id, then an unlinked line equal to the item's value, then all remaining
        /// unlinked lines if their sum equals the item's net value, and finally one leftover line
        /// split across the items still unclassified.
        /// </summary>
        void carregaClassificacoesContabeisDosDebitos(NotaFiscalDeCompraBO notaBO, NotaFiscalDeCompraDTO notaDTO)
        {
            if (notaBO.TipoDeEntrada.IsDebitoAutomatico)
                return;

            var factoryDeClassificacoes = new ClassificacaoContabilFactory();

            if (notaBO.LancamentoContabil == null)
            {
                foreach (var item in notaDTO.Itens)
                {
                    item.ClassificacaoContabil = factoryDeClassificacoes.Cria(item.ValorLiquido);
                }
            }
            else
            {
                // Groups debit lines linked to invoice items by IdVinculo; an item can have
                // several lines, and the whole group goes to Cria. Lines linked to any other
                // TipoDeVinculo end up in neither this lookup nor the unlinked list.
                var partidasDeDebitosPorIdItem = notaBO.LancamentoContabil.AsLancamentoContabilDTO.Partidas
                    .Where(p => p.ValorDebito.HasValue && p.TipoDeVinculo == "Item NF Fornecedor" && p.IdVinculo.HasValue)
                    .ToLookup(p => p.IdVinculo);

                var partidasDeDebitosSemVinculo = notaBO.LancamentoContabil.AsLancamentoContabilDTO.Partidas
                    .Where(p => p.ValorDebito.HasValue && !p.IdVinculo.HasValue)
                    .ToList();

                foreach (var item in notaDTO.Itens)
                {
                    // The lookup key is int?, and item.Id converts to it implicitly for both
                    // Contains and the indexer.
                    if (partidasDeDebitosPorIdItem.Contains(item.Id))
                    {
                        var partidaDeDebito = partidasDeDebitosPorIdItem[item.Id];

                        item.ClassificacaoContabil = factoryDeClassificacoes.Cria(
                            notaBO.IdEmpresa.GetValueOrDefault(), partidaDeDebito);

                        continue;
                    }

                    // Matches an unlinked debit by either the item's net value or its gross Valor.
                    // The matched line is removed, so two items of equal value take two different
                    // lines. Example: unlinked 50, 50 and 200 with items of 50, 50 and 200 pair up
                    // one to one, in list order.
                    var partidaDeDebitoCorrespondenteAoItem = partidasDeDebitosSemVinculo
                        .FirstOrDefault(d => d.ValorDebito.Value == item.ValorLiquido || d.ValorDebito.Value == item.Valor);

                    if (partidaDeDebitoCorrespondenteAoItem != null)
                    {
                        item.ClassificacaoContabil = factoryDeClassificacoes.Cria(
                            notaBO.IdEmpresa.GetValueOrDefault(), partidaDeDebitoCorrespondenteAoItem);

                        partidasDeDebitosSemVinculo.Remove(partidaDeDebitoCorrespondenteAoItem);

                        continue;
                    }

                    // An empty list sums to 0, so an item whose ValorLiquido is 0 matches here and
                    // gets a classification built from an empty list. A match consumes every
                    // remaining unlinked line.
                    var somaDasPartidasDeDebitoSemVinculo = partidasDeDebitosSemVinculo.Sum(d => d.ValorDebito.Value);

                    if (somaDasPartidasDeDebitoSemVinculo == item.ValorLiquido)
                    {
                        item.ClassificacaoContabil = factoryDeClassificacoes.Cria(
                            notaBO.IdEmpresa.GetValueOrDefault(), partidasDeDebitosSemVinculo);

                        partidasDeDebitosSemVinculo.Clear();
                    }
                }

                // Only items whose ClassificacaoContabil is still null count here, so an item that
                // kept the classification cloned in adapta is treated as already classified.
                var itensSemDebito = notaDTO.Itens.Where(i => i.ClassificacaoContabil == null).ToList();

                if (!itensSemDebito.Any())
                    return;

                if (!partidasDeDebitosSemVinculo.Any())
                    return;

                // The split below is attempted only when exactly one unlinked debit line is left
                // and its value equals the total ValorLiquido of the unclassified items.
                if (partidasDeDebitosSemVinculo.Count > 1)
                    return;

                var partidaDebito = partidasDeDebitosSemVinculo.First();

                if (partidaDebito.ValorDebito.Value != itensSemDebito.Sum(i => i.ValorLiquido))
                    return;

                // Each non-stock item gets a share of the single line equal to its own net value.
                // Example: a line of 100 with unclassified items of 30 and 70 yields Cria(...,
                // line, 30) and Cria(..., line, 70). Items whose Destino is "Estoque" are skipped
                // and stay null, although their values were counted in the sum check above.
                foreach (var item in itensSemDebito)
                {
                    if (item.Destino == "Estoque")
                        continue;
                    item.ClassificacaoContabil = factoryDeClassificacoes
                        .Cria(notaBO.IdEmpresa.GetValueOrDefault(), partidaDebito, item.ValorLiquido);
                }
            }
        }

        /// <summary>
        /// Indexes the loaded classifications by Id; ToDictionary throws if that sequence holds two
        /// entries with the same Id. Items with no id, or with an id missing from the dictionary,
        /// keep ClassificacaoDoProduto unset.
        /// </summary>
        void carregaClassificacoesDeProdutos(NotaFiscalDeCompraDTO nota, IEnumerable<ClassificacaoDeProdutoDTO> classificacoes)
        {
            var dicionario = classificacoes.ToDictionary(c => c.Id);

            foreach (var item in nota.Itens)
            {
                if (!item.IdClassificacaoDeProduto.HasValue || !dicionario.ContainsKey(item.IdClassificacaoDeProduto.Value))
                    continue;

                item.ClassificacaoDoProduto = dicionario[item.IdClassificacaoDeProduto.Value];
            }
        }
    }
}
