/*
 * Loads and saves supplier purchase notes as NotaFiscalDeCompraBO objects, each with its items,
 * tax retentions and referenced notes. The Query properties turn table rows into business objects.
 * ListaNotas builds many notes at once from those projections. The two ConsultaNota overloads
 * build a single note from the item view, which is filtered by the permitted company and
 * storage-location lists. Salva runs salvaNota, salvaItens, salvaRetencoes and
 * salvaNotasReferenciadas in turn; each compares the business object with the stored rows and
 * queues inserts, updates and deletes on the shared Db context. Nothing here submits that context,
 * so queued changes are written only when a caller submits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.DBView;
using Domain;
using Domain.Compras;
using Domain.entity;
using Domain.interfaces;
using DataAccess.Reader;
using DataAccess.Entity;
using Constants;

namespace DataAccess.Repository
{
    /// <summary>
    /// Every database access goes through Db, which comes from RepositoryBase. Read methods return
    /// new business objects. Write methods only queue changes on Db, so a caller that saves several
    /// notes can submit them together.
    /// </summary>
    public class NotaFiscalDeCompraRepository : RepositoryBase, INotaFiscalDeCompraRepository
    {
        #region Listas Restritas a Empresas
        /// <summary>
        /// Each read creates a new EmpresaRepository and fetches the list again. Nothing is cached
        /// between queries.
        /// </summary>
        private List<int> idsDasEmpresasPermitidas
        {
            get { return new EmpresaRepository().ListaIdsDasEmpresasPermitidas(); }
        }
        #endregion

        #region Listas Restritas A Locais de Armazenagem
        /// <summary>
        /// Works like idsDasEmpresasPermitidas: each read builds a new LocalDeArmazenagemReader and
        /// fetches the permitted storage-location ids again.
        /// </summary>
        private List<int> idsLocaisDeArmazenagemPermitidos
        {
            get { return new LocalDeArmazenagemReader().ListaIdsDosLocaisPermitidos(); }
        }
        #endregion

        #region Queries
        /// <summary>
        /// Permission-filtered source for both ConsultaNota overloads. A view row is kept only when
        /// its note has a company and that company is in the permitted list. A row with no storage
        /// location passes the location check; a row with a location needs that location to be
        /// permitted. The query stays deferred, so callers can add their own Where before it runs.
        /// </summary>
        public IQueryable<ItemDeNotaFiscalDeFornecedorDBView> QueryItensDBView
        {
            get
            {
                // Both id lists are read when this property is read and are used in the query as
                // in-memory lists. A null NotaIdEmpresa excludes the row before Contains is
                // reached.
                var query = from item in Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>()
                            where (item.NotaIdEmpresa != null && idsDasEmpresasPermitidas.Contains(item.NotaIdEmpresa.Value)) &&
                            (item.ItemIdLocalDeArmazenagem == null || idsLocaisDeArmazenagemPermitidos.Contains(item.ItemIdLocalDeArmazenagem.Value))
                            select item;

                return query;
            }
        }

        /// <summary>
        /// Projects every column the business object needs from the supplier-note table. Unlike
        /// QueryItensDBView, it applies no company or location filter, so ListaNotas returns notes
        /// regardless of the permission lists.
        /// </summary>
        public IQueryable<NotaFiscalDeCompraBO> QueryNotas
        {
            get
            {
                // The projection is part of the deferred query, so a caller's Where on Id or
                // another column is translated against the table before these objects are built.
                var query = from nota in Db.GetTable<NotaFiscalDeFornecedorEntity>()
                            select new NotaFiscalDeCompraBO
                            {
                                ChaveDeAcesso = nota.ChaveDeAcesso,
                                CodigoDocumentoFiscalIcms = nota.CodigoDocumentoFiscalIcms,
                                DataDeEmissao = nota.DataDeEmissao,
                                DataDeEntrada = nota.DataDeEntrada,
                                DataDeVencimento = nota.DataDeVencimento,
                                Id = nota.Id,
                                IdEmpresa = nota.IdEmpresa,
                                IdFornecedor = nota.IdFornecedor,
                                IdInscricaoEstadual = nota.IdInscricaoEstadual,
                                IdPesagem = nota.IdPesagem,
                                IdRemetente = nota.IdRemetente,
                                IdTipoDeEntrada = nota.IdTipoDeEntrada,
                                IdUnidadeDeNegocio = nota.IdUnidadeDeNegocio,
                                InformacoesComplementares = nota.InformacoesComplementares,
                                ModalidadeFrete = nota.ModalidadeFrete,
                                NaturezaDaOperacao = nota.NaturezaDaOperacao,
                                NumeroNotaFiscal = nota.NumeroNotaFiscal,
                                Observacao = nota.Observacao,
                                SerieNotaFiscal = nota.SerieNotaFiscal,
                                Tag1 = nota.Tag1,
                                SiglaDoEstadoDeDestino = nota.SiglaDoEstadoDeDestino,
                                SiglaDoEstadoDeOrigem = nota.SiglaDoEstadoDeOrigem,
                                TimeStamp = nota.TimeStamp,
                                TipoDeOperacao = nota.TipoDeOperacao,
                                ValorDoDesconto = nota.ValorDoDesconto,
                                ValorLiquido = nota.ValorLiquido,
                                ValorTotalDosProdutos = nota.ValorTotalDosProdutos,
                                VerificarOrdemDeCompra = nota.VerificarOrdemDeCompra
                            };

                return query;
            }
        }

        /// <summary>
        /// Unfiltered projection of the item table. ListaNotas joins it with the selected notes and
        /// groups the result by IdNota.
        /// </summary>
        public IQueryable<NotaFiscalDeCompraBO.Item> QueryItens
        {
            get
            {
                // This mapping carries CodigoDoProduto. carregaNota does not, so items built from
                // the view leave that property at its default.
                var query = from item in Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>()
                            select new NotaFiscalDeCompraBO.Item
                            {
                                AliquotaCofins = item.AliquotaCofins,
                                AliquotaCofinsSt = item.AliquotaCofinsSt,
                                AliquotaIcms = item.AliquotaIcms,
                                AliquotaIcmsSt = item.AliquotaIcmsSt,
                                AliquotaPis = item.AliquotaPis,
                                AliquotaPisSt = item.AliquotaPisSt,
                                CfopEntrada = item.CfopEntrada,
                                CfopSaida = item.CfopSaida,
                                CodigoDoProduto = item.CodigoDoProduto,
                                CstCofins = item.CstCofins,
                                CstIcmsDestino = item.CstIcmsDestino,
                                CstIcmsOrigem = item.CstIcmsOrigem,
                                CstPis = item.CstPis,
                                Destino = item.Destino,
                                Especialidade = item.Especialidade,
                                Especificacoes = item.Especificacoes,
                                GeraCreditoIcms = item.GeraCreditoIcms,
                                GeraCreditoIcmsSt = item.GeraCreditoIcmsSt,
                                GeraCreditoIpi = item.GeraCreditoIpi,
                                Id = item.Id,
                                IdClassificaoDeProduto = item.IdClassificacaoDeProduto,
                                IdItem = item.IdItem,
                                IdItemDeImobilizado = item.IdItemDeImobilizado,
                                IdItemDeOrdemDeCompra = item.IdItemDeOrdemDeCompra,
                                IdLocalDeArmazenagem = item.IdLocalDeArmazenagem,
                                IdLocalDeArmazenagemDeOrigem = item.IdLocalDeArmazenagemDeOrigem,
                                IdNota = item.IdNota,
                                IdUnidade = item.IdUnidade,
                                LeituraHorimetro = item.LeituraHorimetro,
                                NumeroDoLote = item.NumeroDoLote,
                                Quantidade = item.Quantidade,
                                QuantidadeDescontos = item.QuantidadeDescontos,
                                QuantidadeLiquida = item.QuantidadeLiquida,
                                TimeStamp = item.TimeStamp,
                                Valor = item.Valor,
                                ValorAcrescimosEDescontos = item.ValorAcrescimosEDescontos,
                                ValorDesconto = item.ValorDesconto,
                                ValorFinalLiquido = item.ValorFinalLiquido,
                                ValorFrete = item.ValorFrete,
                                ValorIcms = item.ValorIcms,
                                ValorIcmsSt = item.ValorIcmsSt,
                                ValorIpi = item.ValorIpi,
                                ValorLiquido = item.ValorLiquido,
                                ValorNaoReembolsavel = item.ValorNaoReembolsavel,
                                ValorOutrasDespesas = item.ValorOutrasDespesas,
                                ValorPis = item.ValorPis,
                                ValorPisSt = item.ValorPisSt,
                                ValorCofins = item.ValorCofins,
                                ValorCofinsSt = item.ValorCofinsSt,
                                ValorBcIcms = item.ValorBcIcms,
                                ValorBcIcmsSt = item.ValorBcIcmsSt,
                                ValorBcPis = item.ValorBcPis,
                                ValorBcPisSt = item.ValorBcPisSt,
                                ValorBcCofins = item.ValorBcCofins,
                                ValorBcCofinsSt = item.ValorBcCofinsSt,
                                ValorRateioFrete = item.ValorRateioFrete,
                                ValorSeguro = item.ValorSeguro,
                                ValorUnitario = item.ValorUnitario
                            };
                return query;
            }
        }

        /// <summary>
        /// Retentions are ordered by Id. When several rows share a tax name, carregaNota's
        /// FirstOrDefault therefore picks the one with the lowest Id.
        /// </summary>
        public IQueryable<NotaFiscalDeCompraBO.Retencao> QueryRetencoes
        {
            get
            {
                // The ordering is applied before the projection, so it survives later Where calls.
                // For example, QueryRetencoes.Where(r => r.IdNota == 10) still returns that note's
                // retentions in ascending Id order.
                var query = from retencao in Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>().OrderBy(retencao => retencao.Id)
                            select new NotaFiscalDeCompraBO.Retencao
                            {
                                Id = retencao.Id,
                                IdNota = retencao.IdNota,
                                TimeStamp = retencao.TimeStamp,
                                NomeDoImposto = retencao.NomeDoImposto,
                                Percentagem = retencao.Percentagem,
                                Valor = retencao.Valor
                            };
                return query;
            }
        }

        /// <summary>
        /// Plain projection of the referenced-note links. A link can point to another supplier
        /// note, an outgoing note, or both columns can be filled as stored.
        /// </summary>
        public IQueryable<NotaFiscalDeCompraBO.NotaReferenciada> QueryNotasReferenciadas
        {
            get
            {
                var query = from nota in Db.GetTable<NotaReferenciadaPorNotaDeFornecedorEntity>()
                            select new NotaFiscalDeCompraBO.NotaReferenciada
                            {
                                Id = nota.Id,
                                IdNota = nota.IdNota,
                                IdNotaDeFornecedorReferenciada = nota.IdNotaDeFornecedorReferenciada,
                                IdNotaDeSaidaReferenciada = nota.IdNotaDeSaidaReferenciada,
                                TimeStamp = nota.TimeStamp
                            };

                return query;
            }
        }
        #endregion

        #region Métodos para Consultar
        /// <summary>
        /// Builds complete notes for a set of ids through four queries: headers, items, retentions
        /// and referenced notes. Children are then attached in memory. An id with no matching row
        /// is simply missing from the result, and duplicate ids give one note, because the filter
        /// is a Contains.
        /// </summary>
        public List<NotaFiscalDeCompraBO> ListaNotas(IEnumerable<int> idsNotas)
        {
            // This filtered query is reused as the outer side of the three joins below. Every
            // ToList or ToLookup sends its own query to the database, while the header list is
            // materialised only once.
            var notas = from nota in QueryNotas
                        where idsNotas.Contains(nota.Id)
                        select nota;

            // These objects are what the method returns. The lookups below only supply children to
            // them.
            var listaDeNotas = notas.ToList();

            // The join keeps the child queries restricted to the requested notes rather than
            // reading every item in the table.
            var itensDasNotas = from nota in notas
                                join item in QueryItens on nota.Id equals item.IdNota
                                select item;

            // ToLookup returns an empty sequence for a missing key. A note without items,
            // retentions or references therefore receives an empty collection, not a null.
            var itensAgrupadosPorIdNota = itensDasNotas.ToLookup(i => i.IdNota);

            // Retentions come from QueryRetencoes, so inside each group they keep that query's Id
            // order.
            var query = from nota in notas
                        join retencao in QueryRetencoes on nota.Id equals retencao.IdNota
                        select retencao;

            var retencoesAgrupadasPorIdNota = query.ToLookup(i=> i.IdNota);

            // Same join pattern as items and retentions, keyed by the owning note's Id.
            var queryNotasReferenciadas = from nota in notas
                        join notaReferenciada in QueryNotasReferenciadas on nota.Id equals notaReferenciada.IdNota
                        select notaReferenciada;

            var notasReferenciadasAgrupadasPorIdNota = queryNotasReferenciadas.ToLookup(i => i.IdNota);

            // All three kinds of children are attached before any foreign-currency check, so the
            // check below sees each note fully populated.
            foreach(var nota in listaDeNotas)
            {
                nota.AdicionaItens(itensAgrupadosPorIdNota[nota.Id]);
                nota.AdicionaRetencoes(retencoesAgrupadasPorIdNota[nota.Id]);
                nota.AdicionaNotasReferenciadas(notasReferenciadasAgrupadasPorIdNota[nota.Id]);
            }

            // The foreign-currency conversion runs only for notes that report a link to purchase
            // orders in a foreign currency. Other notes are returned as built.
            foreach(var nota in listaDeNotas)
                if(nota.PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira) nota.CalculaValorEmMoedaEstrangeira();

            return listaDeNotas;
        }

        /// <summary>
        /// Finds the notes linked to payables through the integration table and loads them with
        /// ListaNotas. Example: payables 3 and 4 both linked to note 50 give the id list [50], and
        /// one note is returned.
        /// </summary>
        public List<NotaFiscalDeCompraBO> ListaNotasRelacionadasAContasAPagar(IEnumerable<int> idsContasAPagar)
        {
            // Only integration rows whose type is "CONTA A PAGAR" count. Distinct stops a note
            // linked to several of the given payables from being listed twice.
            var query = (from integracao in Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>()
                         where integracao.TipoDeIntegracao == "CONTA A PAGAR"
                         && idsContasAPagar.Contains(integracao.IdObjeto)
                         select integracao.IdNotaFiscal).Distinct();

            var listaDeIds = query.ToList();

            // An empty id list returns an empty list directly, without running the four queries in
            // ListaNotas.
            return listaDeIds.Any() ? ListaNotas(listaDeIds) : new List<NotaFiscalDeCompraBO>();
        }

        /// <summary>
        /// Loads one note by id through the permission-filtered view and attaches the caller's
        /// repository to it. Returns null when the view yields no row for the id, which includes
        /// the case where the company or storage-location filters exclude it.
        /// </summary>
        public NotaFiscalDeCompraBO ConsultaNota(int idNota, IRepositorio repositorio)
        {
            // The view has one row per item, and each row repeats the note's header columns. Hence
            // the header is read from the first row and every row becomes an item.
            var rows = QueryItensDBView.Where(n => n.NotaId == idNota).ToList();

            // A missing or excluded note returns null here, before carregaNota, which calls First
            // on the rows.
            if (!rows.Any()) return null;

            // The retention table is queried only when the stored retention total is non-zero.
            // With a total of 0 an empty list is passed, and carregaNota then creates one blank
            // retention per tax name.
            var retencoes = rows.First().NotaValorTotalDasRetencoes == decimal.Zero ? new List<NotaFiscalDeCompraBO.Retencao>() :
                QueryRetencoes.Where(r => r.IdNota == idNota).ToList();

            // carregaNota fills the header, the items and the fixed set of retentions. Referenced
            // notes are added separately below.
            var nota = carregaNota(rows, retencoes);

            // Repositorio is assigned before the foreign-currency step runs.
            nota.Repositorio = repositorio;

            // Same conditional foreign-currency conversion as in ListaNotas.
            if (nota.PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira) nota.CalculaValorEmMoedaEstrangeira();

            // Referenced notes are passed as a deferred query filtered by this note's id, not as a
            // materialised list.
            nota.AdicionaNotasReferenciadas(QueryNotasReferenciadas.Where(n => n.IdNota == idNota));

            return nota;
        }

        /// <summary>
        /// Looks a note up either by access key or by supplier, number and series. Unlike the other
        /// overload it takes no repository and attaches a new Repositorio. Returns null when no
        /// permitted view row matches.
        /// </summary>
        public NotaFiscalDeCompraBO ConsultaNota(string chaveDeAcesso, int idFornecedor
            , int numeroDaNota, string serieDaNota)
        {
            // A row matches when both the given key and the stored key are non-null and equal, or
            // when supplier, number and series all match. Example: chaveDeAcesso null with
            // supplier 8, number 120 and series "1" matches only through the second branch.
            var rows = QueryItensDBView.Where(n =>
                    (chaveDeAcesso != null &&
                    n.NotaChaveDeAcesso != null && n.NotaChaveDeAcesso == chaveDeAcesso) ||
                    (n.NotaIdFornecedor == idFornecedor &&
                    n.NotaNumeroNotaFiscal == numeroDaNota &&
                    n.NotaSerieNotaFiscal == serieDaNota)
                ).ToList();

            if (!rows.Any()) return null;

            // The note id used to load retentions and referenced notes is taken from the first
            // matching row.
            var idNota = rows.First().NotaId;

            // Same rule as the id overload: retentions are queried only when the persisted total
            // is non-zero.
            var retencoes = rows.First().NotaValorTotalDasRetencoes == decimal.Zero ? new List<NotaFiscalDeCompraBO.Retencao>() :
                QueryRetencoes.Where(r => r.IdNota == idNota).ToList();

            var nota = carregaNota(rows, retencoes);

            // A fresh Repositorio is created here because this overload has no repository
            // parameter.
            nota.Repositorio = new Repositorio();

            if (nota.PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira) nota.CalculaValorEmMoedaEstrangeira();

            nota.AdicionaNotasReferenciadas(QueryNotasReferenciadas.Where(n => n.IdNota == idNota));

            return nota;
        }

        /// <summary>
        /// Fills IdUnidadeDeMedidaDaOrdemDeCompra for items linked to a purchase-order item that
        /// still lack it. One query covers all such items. Items that already have a unit, or that
        /// have no order item, are left untouched.
        /// </summary>
        public void CarregaUnidadesDeMedidaDaOrdemDeCompra(NotaFiscalDeCompraBO nota)
        {
            // Antes de fazer as verificações, se precisa mesmo carregar as unidades de medida.
            // Só se faz isso quando o item da nota vinculado a uma ordem de compra estiver sem a
            // informação da Unidade de Medida da Ordem de Compra
            var itensQuePrecisaCarregarUnidadeDeMedida = nota.Itens.Where(item => item.IdItemDeOrdemDeCompra.HasValue
                && !item.IdUnidadeDeMedidaDaOrdemDeCompra.HasValue).ToList();

            // Returns early when nothing needs loading, so no query is sent.
            if (!itensQuePrecisaCarregarUnidadeDeMedida.Any()) return;

            // Distinct collapses repeated order items. Example: two note items pointing to order
            // item 7 put 7 into the query once, and both items are filled from the same result.
            var idsItens = itensQuePrecisaCarregarUnidadeDeMedida.Select(i => i.IdItemDeOrdemDeCompra.Value).Distinct().ToList();

            var consulta = from itemDeOrdem in Db.GetTable<ItemDeOrdemDeCompraEntity>()
                           where idsItens.Contains(itemDeOrdem.Id)
                           select new
                           {
                               IdItemDeOrdem = itemDeOrdem.Id,
                               IdUnidadeDeMedida = itemDeOrdem.IdUnidadeDeMedida
                           };

            // Keyed by order-item id. The ids come from the table's Id, so no key can appear
            // twice.
            var queryDictionary = consulta.ToDictionary(i => i.IdItemDeOrdem);

            foreach (var item in itensQuePrecisaCarregarUnidadeDeMedida)
            {
                // An order item the query did not return, for example one no longer in the table,
                // leaves that note item's unit empty rather than throwing.
                if (!queryDictionary.ContainsKey(item.IdItemDeOrdemDeCompra.Value)) continue;

                item.IdUnidadeDeMedidaDaOrdemDeCompra = queryDictionary[item.IdItemDeOrdemDeCompra.Value].IdUnidadeDeMedida;
            }
        }

        /// <summary>
        /// Queues all changes for a note on Db: header first, then items, retentions and referenced
        /// notes. Each child step reads nota.Id when it runs. Nothing is submitted here, so the
        /// caller must submit Db for the changes to be written.
        /// </summary>
        public void Salva(NotaFiscalDeCompraBO nota)
        {
            // For Id 0 this queues an insert. Otherwise it loads the stored row, updates it, and
            // throws when the row is missing.
            salvaNota(nota);

            salvaItens(nota);

            salvaRetencoes(nota);

            // Referenced notes are reconciled last. Rows that are no longer listed on the business
            // object are queued for deletion.
            salvaNotasReferenciadas(nota);
        }
        #endregion

        #region Métodos Auxiliares
        /// <summary>
        /// Builds a note from view rows that all belong to one note. Header fields come from the
        /// first row, each row adds one item, and the retention list is rebuilt from the fixed
        /// tax-name list. The caller must pass at least one row, because First throws on an empty
        /// sequence.
        /// </summary>
        private NotaFiscalDeCompraBO carregaNota(IEnumerable<ItemDeNotaFiscalDeFornecedorDBView> rows, List<NotaFiscalDeCompraBO.Retencao> retencoes)
        {
            var primeiraLinha = rows.First();

            // Nullable agricultural-year and debit-note ids become 0 when absent. The other header
            // fields are copied exactly as the view returns them.
            var nota = new NotaFiscalDeCompraBO
            {
                Id = primeiraLinha.NotaId,
                IdAnoAgricola = primeiraLinha.NotaIdAnoAgricola.HasValue ? primeiraLinha.NotaIdAnoAgricola.Value : 0,
                TimeStamp = primeiraLinha.NotaTimeStamp,
                CodigoDocumentoFiscalIcms = primeiraLinha.NotaCodigoDocumentoFiscalIcms,
                DataDeEntrada = primeiraLinha.NotaDataDeEntrada,
                DataDeEmissao = primeiraLinha.NotaDataDeEmissao,
                DataDeVencimento = primeiraLinha.NotaDataDeVencimento,
                NumeroNotaFiscal = primeiraLinha.NotaNumeroNotaFiscal,
                SerieNotaFiscal = primeiraLinha.NotaSerieNotaFiscal,
                IdFornecedor = primeiraLinha.NotaIdFornecedor,
                IdUnidadeDeNegocio = primeiraLinha.NotaIdUnidadeDeNegocio,
                ValorLiquido = primeiraLinha.NotaValorLiquido,
                Observacao = primeiraLinha.NotaObservacao,
                InformacoesComplementares = primeiraLinha.NotaInformacoesComplementares,
                IdEmpresa = primeiraLinha.NotaIdEmpresa,
                IdInscricaoEstadual = primeiraLinha.NotaIdInscricaoEstadual,
                IdRemetente = primeiraLinha.NotaIdRemetente,
                VerificarOrdemDeCompra = primeiraLinha.NotaVerificarOrdemDeCompra,
                ValorTotalDosProdutos = primeiraLinha.NotaValorTotalDosProdutos,
                ChaveDeAcesso = primeiraLinha.NotaChaveDeAcesso,
                NaturezaDaOperacao = primeiraLinha.NotaNaturezaDaOperacao,
                SiglaDoEstadoDeOrigem = primeiraLinha.NotaSiglaDoEstadoDeOrigem,
                SiglaDoEstadoDeDestino = primeiraLinha.NotaSiglaDoEstadoDeDestino,
                TipoDeOperacao = primeiraLinha.NotaTipoDeOperacao,
                ValorTotalDasRetencoesPersistidas = primeiraLinha.NotaValorTotalDasRetencoes,
                IdNotaDeDebito = primeiraLinha.NotaIdNotaDeDebito.HasValue ? primeiraLinha.NotaIdNotaDeDebito.Value : 0,
                IdPesagem = primeiraLinha.NotaIdPesagem,
                ValorDoDesconto = primeiraLinha.NotaValorDoDesconto,
                Tag1 = primeiraLinha.NotaTag1,
                IdTipoDeEntrada = primeiraLinha.IdTipoDeEntrada,
                ModalidadeFrete = primeiraLinha.NotaModalidadeFrete
            };

            // Rows are turned into items in the order the view returned them, through
            // AdicionaItem.
            foreach (var row in rows)
            {
                // Several fields here are for display only and are not written back by adapta: the
                // storage-location names, NumeroESerieDaNotaFiscal, DataDaNotaFiscal, the order
                // and currency fields, and DescricaoDeItemDeImobilizado. Example: note number 123
                // with series "2" gives "123-2". Asset "Trator" with fleet code "T01" gives
                // "Trator (T01)"; with a null fleet code it gives just "Trator".
                var item = new NotaFiscalDeCompraBO.Item
                {
                    Id = row.ItemId,
                    TimeStamp = row.ItemTimeStamp,
                    IdNota = primeiraLinha.NotaId,
                    IdItem = row.ItemIdItem,
                    IdUnidade = row.ItemIdUnidade,
                    NumeroDoLote = row.ItemNumeroDoLote,
                    Quantidade = row.ItemQuantidade,
                    QuantidadeDescontos = row.ItemQuantidadeDescontos,
                    QuantidadeLiquida = row.ItemQuantidadeLiquida,
                    Valor = row.ItemValor,
                    ValorUnitario = row.ItemValorUnitario,
                    IdCliente = row.ItemIdClienteDaOS,
                    IdItemDeOrdemDeCompra = row.ItemIdItemDeOrdemDeCompra,
                    IdLocalDeArmazenagem = row.ItemIdLocalDeArmazenagem,
                    IdLocalDeArmazenagemDeOrigem = row.ItemIdLocalDeArmazenagemDeOrigem,
                    IdClassificaoDeProduto = row.IdClassificacaoDeProduto,
                    Especificacoes = row.ItemEspecificacoes,
                    ValorDesconto = row.ItemValorDesconto,
                    ValorLiquido = row.ItemValorLiquido,
                    Destino = row.ItemDestino,
                    ValorFinalLiquido = row.ItemValorFinalLiquido,
                    ValorRateioFrete = row.ItemValorRateioFrete,
                    IdItemDeImobilizado = row.ItemIdItemDeImobilizado,
                    LeituraHorimetro = row.ItemLeituraHorimetro,
                    Especialidade = row.ItemEspecialidade,
                    ValorIcms = row.ItemValorIcms,
                    ValorIcmsSt = row.ItemValorIcmsSt,
                    ValorIpi = row.ItemValorIpi,
                    ValorFrete = row.ItemValorFrete,
                    ValorSeguro = row.ItemValorSeguro,
                    ValorOutrasDespesas = row.ItemValorOutrasDespesas,
                    ValorAcrescimosEDescontos = row.ItemValorAcrescimosEDescontos,
                    CfopSaida = row.ItemCfopSaida,
                    CfopEntrada = row.ItemCfopEntrada,
                    GeraCreditoIcms = row.ItemGeraCreditoIcms,
                    GeraCreditoIcmsSt = row.ItemGeraCreditoIcmsSt,
                    GeraCreditoIpi = row.ItemGeraCreditoIpi,
                    DataDaNotaFiscal = primeiraLinha.NotaDataDeEntrada,
                    NumeroESerieDaNotaFiscal = primeiraLinha.NotaNumeroNotaFiscal.ToString() + "-" + primeiraLinha.NotaSerieNotaFiscal,
                    NomeDoLocalDeArmazenagem = row.ItemNomeDoLocalDeArmazenagem,
                    NomeDoLocalDeArmazenagemDeOrigem = row.ItemNomeDoLocalDeArmazenagemDeOrigem,
                    IdOrdemDeCompra = row.ItemIdOrdem,
                    IdUnidadeDeMedidaDaOrdemDeCompra = row.ItemIdUnidadeDeMedidaDaOrdem,
                    IdMoedaDaOrdemDeCompra = row.ItemIdMoedaDaOrdem,
                    ValorUnitarioMedioDaOrdemDeCompra = row.ItemValorUnitarioMedioDaOrdem,
                    CodigoDeFrota = row.ItemCodigoDeFrota,
                    DescricaoDeItemDeImobilizado = row.ItemDescricaoDoItemDeImobilizado + (row.ItemCodigoDeFrota == null ? string.Empty :
                        " (" + row.ItemCodigoDeFrota + ")"),
                    NumeroDoPedido = row.ItemNumeroDoPedido,
                    ValorNaoReembolsavel = row.ValorNaoReembolsavel,
                    ValorPis = row.ItemValorPis,
                    ValorPisSt = row.ItemValorPisSt,
                    ValorCofins = row.ItemValorCofins,
                    ValorCofinsSt = row.ItemValorCofinsSt,
                    CstIcmsOrigem = row.ItemCstIcmsOrigem,
                    CstIcmsDestino = row.ItemCstIcmsDestino,
                    CstPis = row.ItemCstPis,
                    CstCofins = row.ItemCstCofins,
                    ValorBcIcms = row.ItemValorBcIcms,
                    ValorBcIcmsSt = row.ItemValorBcIcmsSt,
                    ValorBcPis = row.ItemValorBcPis,
                    ValorBcPisSt = row.ItemValorBcPisSt,
                    ValorBcCofins = row.ItemValorBcCofins,
                    ValorBcCofinsSt = row.ItemValorBcCofinsSt,
                    AliquotaIcms = row.ItemAliquotaIcms,
                    AliquotaIcmsSt = row.ItemAliquotaIcmsSt,
                    AliquotaPis = row.ItemAliquotaPis,
                    AliquotaPisSt = row.ItemAliquotaPisSt,
                    AliquotaCofins = row.ItemAliquotaCofins,
                    AliquotaCofinsSt = row.ItemAliquotaCofinsSt
                };

                // Each item is added one by one through the business object rather than by
                // assigning a list.
                nota.AdicionaItem(item);
            }

            // The three retention totals come from the note's stored columns, not from summing the
            // loaded retention rows.
            nota.Retencoes.ValorDaBaseDeCalculo = primeiraLinha.NotaValorDaBaseDeCalculoDasRetencoes;
            nota.Retencoes.PercentagemTotal = primeiraLinha.NotaPercentagemTotalDasRetencoes;
            nota.Retencoes.ValorTotal = primeiraLinha.NotaValorTotalDasRetencoes;

            // This constant list decides which retentions the note carries and in what order.
            var nomesDeImpostosComRetencao = Constants.Constants.NomeDeImposto.NomesDeImpostosComRetencao;

            // Clears the note's retention items before the fixed set is rebuilt below.
            nota.RemoveRetencoes();

            // The note ends up with exactly one retention per name in the list. Stored retentions
            // whose tax name is not in the list are not added.
            foreach (var nomeDoImposto in nomesDeImpostosComRetencao)
            {
                // A missing tax gets a blank retention with Id 0 and only its name set. Because
                // retencoes follows QueryRetencoes' Id order, a tax name stored twice resolves to
                // the row with the lower Id.
                var retencao = retencoes.FirstOrDefault(r => r.NomeDoImposto == nomeDoImposto) ?? new NotaFiscalDeCompraBO.Retencao { NomeDoImposto = nomeDoImposto };

                nota.AdicionaRetencao(retencao);
            }

            return nota;
        }

        /// <summary>
        /// Creates or updates the header entity and subscribes the note's EntityChanged handler to
        /// it. The subscription is one-way: changes made to the note later are not sent to the
        /// entity.
        /// </summary>
        private void salvaNota(NotaFiscalDeCompraBO nota)
        {
            NotaFiscalDeFornecedorEntity entity = null;

            // Id 0 marks a new note. Any other value must already exist in the table.
            if (nota.Id == 0)
            {
                entity = new NotaFiscalDeFornecedorEntity();
                adapta(nota, entity);
                // From here on, property changes on the entity are reported to the note through
                // its EntityChanged handler.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(nota.EntityChanged);
                Db.GetTable<NotaFiscalDeFornecedorEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // Loads the stored header through the context, so adapta changes a tracked entity
                // and the update is queued for the next submit.
                entity = Db.NotasFiscaisDeFornecedores.Cast<NotaFiscalDeFornecedorEntity>().Where(n => n.Id == nota.Id).FirstOrDefault();

                // An id that is not in the table stops the save with an exception. Because of the
                // order in Salva, no children are queued before this point.
                if (entity == null) throw new Exception("Nota fiscal não encontrada!");

                adapta(nota, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(nota.EntityChanged);
            }
        }

        /// <summary>
        /// Brings the stored items in line with nota.Itens. Items with an Id are updated, items
        /// with Id 0 are queued for insert, and stored items whose Id is not in the list are queued
        /// for deletion. Example: stored 1, 2 and 3 with business items 1, 3 and a new one updates
        /// 1 and 3, inserts one row and deletes 2.
        /// </summary>
        private void salvaItens(NotaFiscalDeCompraBO nota)
        {
            // Os itens que estão no banco de dados.
            var itensNoBanco = Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>().Where(i => i.IdNota == nota.Id).ToDictionary(i => i.Id);

            // Pego todos os itens do business object que possuem ID > 0
            var itensComId = nota.Itens.Where(i => i.Id > 0);

            /* Dos itens que estão no business object com ID > 0, procuro cada um no dictionary de
             * itens existentes no banco de dados e atualizo as propriedades da entidade com as propriedades
             * dos itens do business object */
            foreach (var item in itensComId)
            {
                // A business item with an Id that is not among this note's stored items is an
                // error. This also catches an item that belongs to another note.
                if (!itensNoBanco.ContainsKey(item.Id)) throw new Exception(string.Format("Item {0} não encontrado!", item.Id));

                var entity = itensNoBanco[item.Id];

                // Id and IdNota are overwritten with the business values, so an existing item
                // always stays attached to nota.Id.
                adapta(item, entity, nota.Id);

                // Handlers are subscribed both ways: entity changes are reported to the item, and
                // later item changes are reported to the entity through BOChanged.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item.EntityChanged);

                // Each call to Salva adds another subscription, so saving the same objects twice
                // attaches the handlers twice.
                item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);
            }

            // Pego os itens do business object que possuem ID igual a zero e insiro tais itens na base de dados
            var itensSemId = nota.Itens.Where(i => i.Id == 0);

            // New items have no stored row, so they are not in itensNoBanco and the deletion step
            // below leaves them alone.
            foreach (var item in itensSemId)
            {
                var entity = new ItemDeNotaFiscalDeFornecedorEntity();

                // IdNota is set before adapta and set again inside it to nota.Id as read at this
                // moment.
                entity.IdNota = nota.Id;

                adapta(item, entity, nota.Id);

                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item.EntityChanged);

                item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);

                // Only queued. The row and its generated values exist only after the caller
                // submits Db.
                Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>().InsertOnSubmit(entity);
            }

            // Os itens na lista, são aqueles que foram mantidos na lista de itens pelo usuário
            var idsMantidos = nota.Itens.Select(i => i.Id).ToList();

            // Pego os itens que o identificador não foi inserido na lista de itens do business object
            var itensASeremRemovidos = itensNoBanco.Values.Where(e => !idsMantidos.Contains(e.Id)).ToList();

            // Removo esta relação da base de dados
            Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>().DeleteAllOnSubmit(itensASeremRemovidos);
        }

        /// <summary>
        /// Same reconciliation as salvaItens but for the note's retentions, with one difference: a
        /// stored retention is kept only while its business value is above zero. Example: stored
        /// retention 5 whose value is now 0 is first updated and then queued for deletion in the
        /// same call.
        /// </summary>
        private void salvaRetencoes(NotaFiscalDeCompraBO nota)
        {
            // As retenções que estão no banco de dados.
            var retencoesNoBanco = Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>().Where(r => r.IdNota == nota.Id).ToDictionary(i => i.Id);

            // Pego todos os itens do business object que possuem ID > 0
            var retencoesComId = nota.Retencoes.Itens.Where(r => r.Id > 0).ToList();

            /* Dos itens que estão no business object com ID > 0, procuro cada um no dictionary de
             * itens existentes no banco de dados e atualizo as propriedades da entidade com as propriedades
             * dos itens do business object */
            foreach (var retencao in retencoesComId)
            {
                // A retention Id that is not stored for this note throws, just as for items.
                if (!retencoesNoBanco.ContainsKey(retencao.Id)) throw new Exception(string.Format("Retenção {0} não encontrada!", retencao.Id));

                var entity = retencoesNoBanco[retencao.Id];

                adapta(retencao, entity, nota.Id);

                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(retencao.EntityChanged);

                retencao.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);
            }

            // Pego os itens do business object que possuem ID igual a zero e insiro tais itens na base de dados
            var retencoesSemId = nota.Retencoes.Itens.Where(r => r.Id == 0).ToList();

            // Retentions with Id 0, including the blank ones carregaNota creates for missing
            // taxes, are queued for insert here.
            foreach (var retencao in retencoesSemId)
            {
                var entity = new RetencaoEmNotaFiscalDeFornecedorEntity();

                entity.IdNota = nota.Id;

                adapta(retencao, entity, nota.Id);

                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(retencao.EntityChanged);

                retencao.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);

                Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>().InsertOnSubmit(entity);
            }

            // As retenções na lista, são aquelas que foram mantidas na lista de retenções pelo usuário
            var idsMantidos = nota.Retencoes.Itens.Where(r => r.Valor > decimal.Zero).Select(r => r.Id).ToList();

            // Pego as retenções que o identificador não foi inserido na lista de retenções do business object
            var retencoesASeremRemovidas = retencoesNoBanco.Values.Where(e => !idsMantidos.Contains(e.Id)).ToList();

            // Removo esta relação da base de dados
            Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>().DeleteAllOnSubmit(retencoesASeremRemovidas);
        }

        /// <summary>
        /// Reconciles referenced notes by removing each matched stored row from a dictionary. Rows
        /// still left in the dictionary were dropped from the business object and are queued for
        /// deletion.
        /// </summary>
        private void salvaNotasReferenciadas(NotaFiscalDeCompraBO nota)
        {
            var notasReferenciadasNoBanco = Db.GetTable<NotaReferenciadaPorNotaDeFornecedorEntity>().Where(n => n.IdNota == nota.Id).ToDictionary(i => i.Id);

            // Every referenced note is either new (Id 0) or must match a stored row for this note.
            // Any other Id throws.
            foreach (var notaReferenciada in nota.NotasReferenciadas)
            {
                // New links are inserted and skip the matching and removal below, so the
                // dictionary keeps only stored rows.
                if (notaReferenciada.Id == 0)
                {
                    var entity = new NotaReferenciadaPorNotaDeFornecedorEntity();

                    // adapta sets IdNota to nota.Id as read now. For a new header that is still 0
                    // at this point.
                    adapta(notaReferenciada, entity, nota.Id);

                    Db.GetTable<NotaReferenciadaPorNotaDeFornecedorEntity>().InsertOnSubmit(entity);

                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(notaReferenciada.EntityChanged);

                    notaReferenciada.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);

                    continue;
                }

                // An Id stored under another note, or not stored at all, is not in the dictionary
                // and stops the save.
                if (!notasReferenciadasNoBanco.ContainsKey(notaReferenciada.Id)) throw new Exception("Nota referenciada não encontrada!");

                var notaReferenciadaNoBanco = notasReferenciadasNoBanco[notaReferenciada.Id];

                adapta(notaReferenciada, notaReferenciadaNoBanco, nota.Id);

                // Removing the matched row keeps it out of the deletion at the end. If a business
                // list held the same Id twice, the second pass would not find it and would throw.
                notasReferenciadasNoBanco.Remove(notaReferenciada.Id);

                notaReferenciadaNoBanco.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(notaReferenciada.EntityChanged);

                notaReferenciada.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(notaReferenciadaNoBanco.BOChanged);
            }

            // The leftover rows are exactly the stored links the business object no longer lists.
            if (notasReferenciadasNoBanco.Any()) Db.GetTable<NotaReferenciadaPorNotaDeFornecedorEntity>().DeleteAllOnSubmit(notasReferenciadasNoBanco.Values);
        }

        /// <summary>
        /// Copies header fields from the business object to the entity. Used both for new and for
        /// loaded entities, so every listed column is overwritten.
        /// </summary>
        private void adapta(NotaFiscalDeCompraBO bo, NotaFiscalDeFornecedorEntity entity)
        {
            // For a new note this writes 0. For an existing note it writes the same id the entity
            // was loaded by.
            entity.Id = bo.Id;
            entity.CodigoDocumentoFiscalIcms = bo.CodigoDocumentoFiscalIcms;
            entity.DataDeEntrada = bo.DataDeEntrada;
            entity.DataDeEmissao = bo.DataDeEmissao;
            entity.DataDeVencimento = bo.DataDeVencimento;
            entity.NumeroNotaFiscal = bo.NumeroNotaFiscal;
            entity.SerieNotaFiscal = bo.SerieNotaFiscal;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.IdRemetente = bo.IdRemetente;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
            entity.ValorLiquido = bo.ValorLiquido;
            entity.Observacao = bo.Observacao;
            entity.InformacoesComplementares = bo.InformacoesComplementares;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdInscricaoEstadual = bo.IdInscricaoEstadual;
            entity.IdPesagem = bo.IdPesagem;
            entity.VerificarOrdemDeCompra = bo.VerificarOrdemDeCompra;
            entity.ValorTotalDosProdutos = bo.ValorTotalDosProdutos;
            entity.ChaveDeAcesso = bo.ChaveDeAcesso;
            entity.NaturezaDaOperacao = bo.NaturezaDaOperacao;
            entity.SiglaDoEstadoDeOrigem = bo.SiglaDoEstadoDeOrigem;
            entity.SiglaDoEstadoDeDestino = bo.SiglaDoEstadoDeDestino;
            entity.TipoDeOperacao = bo.TipoDeOperacao;
            // The three retention totals are taken from the retention collection's summary values
            // and stored as header columns. carregaNota reads them back from the same columns.
            entity.ValorDaBaseDeCalculoDasRetencoes = bo.Retencoes.ValorDaBaseDeCalculo;
            entity.PercentagemTotalDasRetencoes = bo.Retencoes.PercentagemTotal;
            entity.ValorTotalDasRetencoes = bo.Retencoes.ValorTotal;
            entity.ValorDoDesconto = bo.ValorDoDesconto;
            entity.Tag1 = bo.Tag1;
            entity.IdTipoDeEntrada = bo.IdTipoDeEntrada;
            entity.ModalidadeFrete = bo.ModalidadeFrete;

            // TimeStamp is passed to Copia rather than assigned like the other fields.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Copies item fields onto the entity. Display-only values that carregaNota sets, such as
        /// names, order data and descriptions, are not copied.
        /// </summary>
        private void adapta(NotaFiscalDeCompraBO.Item bo, ItemDeNotaFiscalDeFornecedorEntity entity, int idNota)
        {
            // The business Id is written as is, so for new items the entity starts with Id 0.
            entity.Id = bo.Id;
            entity.IdNota = idNota;
            entity.IdItem = bo.IdItem;
            entity.IdUnidade = bo.IdUnidade;
            entity.NumeroDoLote = bo.NumeroDoLote;
            entity.Quantidade = bo.Quantidade;
            entity.QuantidadeDescontos = bo.QuantidadeDescontos;
            entity.QuantidadeLiquida = bo.QuantidadeLiquida;
            entity.Valor = bo.Valor;
            entity.ValorUnitario = bo.ValorUnitario;
            entity.IdItemDeOrdemDeCompra = bo.IdItemDeOrdemDeCompra;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            entity.IdLocalDeArmazenagemDeOrigem = bo.IdLocalDeArmazenagemDeOrigem;
            entity.IdClassificacaoDeProduto = bo.IdClassificaoDeProduto;
            entity.Especificacoes = bo.Especificacoes;
            entity.ValorDesconto = bo.ValorDesconto;
            entity.ValorLiquido = bo.ValorLiquido;
            entity.Destino = bo.Destino;
            entity.ValorFinalLiquido = bo.ValorFinalLiquido;
            entity.ValorRateioFrete = bo.ValorRateioFrete;
            entity.IdItemDeImobilizado = bo.IdItemDeImobilizado;
            entity.LeituraHorimetro = bo.LeituraHorimetro;
            entity.Especialidade = bo.Especialidade;
            entity.ValorIcms = bo.ValorIcms;
            entity.ValorIcmsSt = bo.ValorIcmsSt;
            entity.ValorIpi = bo.ValorIpi;
            entity.ValorFrete = bo.ValorFrete;
            entity.ValorSeguro = bo.ValorSeguro;
            entity.ValorOutrasDespesas = bo.ValorOutrasDespesas;
            entity.ValorAcrescimosEDescontos = bo.ValorAcrescimosEDescontos;
            entity.CfopSaida = bo.CfopSaida;
            entity.CfopEntrada = bo.CfopEntrada;
            entity.GeraCreditoIcms = bo.GeraCreditoIcms;
            entity.GeraCreditoIcmsSt = bo.GeraCreditoIcmsSt;
            entity.GeraCreditoIpi = bo.GeraCreditoIpi;
            entity.ValorNaoReembolsavel = bo.ValorNaoReembolsavel;
            entity.ValorPis = bo.ValorPis;
            entity.ValorPisSt = bo.ValorPisSt;
            entity.ValorCofins = bo.ValorCofins;
            entity.ValorCofinsSt = bo.ValorCofinsSt;
            entity.CstIcmsOrigem = bo.CstIcmsOrigem;
            entity.CstIcmsDestino = bo.CstIcmsDestino;
            entity.CstPis = bo.CstPis;
            entity.CstCofins = bo.CstCofins;
            entity.ValorBcIcms = bo.ValorBcIcms;
            entity.ValorBcIcmsSt = bo.ValorBcIcmsSt;
            entity.ValorBcPis = bo.ValorBcPis;
            entity.ValorBcPisSt = bo.ValorBcPisSt;
            entity.ValorBcCofins = bo.ValorBcCofins;
            entity.ValorBcCofinsSt = bo.ValorBcCofinsSt;
            entity.AliquotaIcms = bo.AliquotaIcms;
            entity.AliquotaIcmsSt = bo.AliquotaIcmsSt;
            entity.AliquotaPis = bo.AliquotaPis;
            entity.AliquotaPisSt = bo.AliquotaPisSt;
            entity.AliquotaCofins = bo.AliquotaCofins;
            entity.AliquotaCofinsSt = bo.AliquotaCofinsSt;
            entity.CodigoDoProduto = bo.CodigoDoProduto;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Copies a retention's tax name, percentage and value. IdNota comes from the caller, not
        /// from the business object.
        /// </summary>
        private void adapta(NotaFiscalDeCompraBO.Retencao bo, RetencaoEmNotaFiscalDeFornecedorEntity entity, int idNota)
        {
            entity.Id = bo.Id;
            entity.IdNota = idNota;
            entity.NomeDoImposto = bo.NomeDoImposto;
            entity.Percentagem = bo.Percentagem;
            entity.Valor = bo.Valor;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }
        #endregion

        /// <summary>
        /// Copies a referenced-note link. Both reference columns are written as they are, so an
        /// unset one is stored as the business object holds it.
        /// </summary>
        private void adapta(NotaFiscalDeCompraBO.NotaReferenciada bo, NotaReferenciadaPorNotaDeFornecedorEntity entity, int idNota)
        {
            entity.Id = bo.Id;
            entity.IdNota = idNota;
            entity.IdNotaDeFornecedorReferenciada = bo.IdNotaDeFornecedorReferenciada;
            entity.IdNotaDeSaidaReferenciada = bo.IdNotaDeSaidaReferenciada;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
