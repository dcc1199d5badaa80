/*
 * Maps outgoing invoices (NotaFiscalDeSaida) between LINQ to SQL tables and the
 * NotaFiscalDeSaidaBO aggregate, with its items, source crops (lavouras), duplicatas kept as
 * ContaAReceber rows, volumes, events and referenced notes. The Query* properties project each
 * table into BO shapes. Lista and Consulta run one query per child set and attach the results to
 * each nota through lookups keyed by note or item id. Salva works in a fixed order: the header
 * first, then each child collection, and each child collection is brought in line with the BO by
 * inserting, updating and deleting rows. The write methods only queue changes on Db; the rows
 * reach the database when Db's pending changes are submitted.
 */
using DataAccess.Entity;
using DataAccess.Utils;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.interfaces;
using Domain.Vendas;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class NotaFiscalDeSaidaRepository : RepositoryBase, INotaFiscalDeSaidaRepository
    {
        /// <summary>
        /// Projects every note row into a BO except ArquivoXml, which this projection does not
        /// fill; SalvaNota keeps the stored XML when the BO's ArquivoXml is null, so a nota loaded
        /// here and saved again does not erase it. The result is a deferred query, so callers can
        /// add Where and OrderBy and the filter still runs in the database.
        /// </summary>
        public IQueryable<NotaFiscalDeSaidaBO> QueryNotas { get { return from nota in Db.GetTable<NotaFiscalDeSaidaEntity>() select new NotaFiscalDeSaidaBO { ChaveDeAcesso = nota.ChaveDeAcesso, CodigoSituacaoSefaz = nota.CodigoSituacaoSefaz, DataDeEmissao = nota.DataDeEmissao, DataDeSaida = nota.DataDeSaida, Finalidade = nota.Finalidade, Id = nota.Id, IdCliente = nota.IdCliente, IdEmpresa = nota.IdEmpresa, IdLocalDeEntrega = nota.IdLocalDeEntrega, IdNaturezaDeOperacao = nota.IdNaturezaDeOperacao, IdPedido = nota.IdPedido, InformacoesAdicionaisFisco = nota.InformacoesAdicionaisFisco, InformacoesComplementares = nota.InformacoesComplementares, IsConsumidorFinal = nota.IsConsumidorFinal, MotivoRejeicaoSefaz = nota.MotivoRejeicaoSefaz, NumeroNotaFiscal = nota.NumeroNotaFiscal, NumeroReciboSefaz = nota.NumeroReciboSefaz, SerieNotaFiscal = nota.SerieNotaFiscal, SituacaoNFe = nota.SituacaoNFe, Observacoes = nota.Observacoes, TimeStamp = nota.TimeStamp, ValorAcrescimosEDescontos = nota.ValorAcrescimosEDescontos, ValorLiquido = nota.ValorLiquido, ValorTotalDosProdutos = nota.ValorTotalDosProdutos, IdAnoAgricola = nota.IdAnoAgricola, IdInscricaoEstadual = nota.IdInscricaoEstadual, IdPesagem = nota.IdPesagem, IdTipo = nota.IdTipo, DispensaConfirmacao = nota.DispensaConfirmacao, IdTransportadora = nota.IdTransportadora, PlacaDoVeiculo = nota.PlacaDoVeiculo, IdUnidadeDaFederacaoDoVeiculo = nota.IdUnidadeDaFederacaoDoVeiculo, PlacaDoReboque = nota.PlacaDoReboque, IdUnidadeDaFederacaoDoReboque = nota.IdUnidadeDaFederacaoDoReboque, ModalidadeFrete = nota.ModalidadeFrete, TipoDeNotaFiscal = nota.TipoDeNotaFiscal }; } }
        /// <summary>
        /// A credit or debit CodificacaoContabilBO is built only when its account column
        /// (IdContaDeReceita or IdContaDebito) has a value, and the BO gets null otherwise.
        /// SalvaItem does the reverse: a null coding, or one whose IdContaContabil is 0, is stored
        /// as a null account. Example: IdContaDebito null with IdCentroDeCustoDebito 9 yields
        /// CodificacaoDoDebito null, so the stored debit cost centre is not shown through this
        /// projection.
        /// </summary>
        public IQueryable<NotaFiscalDeSaidaBO.Item> QueryItens { get { return from item in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>() select new NotaFiscalDeSaidaBO.Item { CfopSaida = item.CfopSaida, CodigoBeneficioFiscalUF = item.CodigoBeneficioFiscalUF, Especificacoes = item.Especificacoes, Id = item.Id, CodificacaoDoCredito = item.IdContaDeReceita == null ? null : new CodificacaoContabilBO { IdContaContabil = item.IdContaDeReceita.Value, IdCentroDeCusto = item.IdCentroDeCusto, IdUnidadeDeNegocio = item.IdUnidadeDeNegocio }, CodificacaoDoDebito = item.IdContaDebito == null ? null : new CodificacaoContabilBO { IdContaContabil = item.IdContaDebito.Value, IdCentroDeCusto = item.IdCentroDeCustoDebito, IdUnidadeDeNegocio = item.IdUnidadeDeNegocioDebito }, IdContratoDeServicos = item.IdContratoDeServicos, IdImovelRural = item.IdImovelRural, IdItem = item.IdItem, IdLocalDeArmazenagem = item.IdLocalDeArmazenagem, IdNota = item.IdNota, IdRomaneio = item.IdRomaneio, IdUnidadeDeMedida = item.IdUnidadeDeMedida, IdContratoDeVendaDeGraos = item.IdContratoDeVendaDeGraos, IsIsentoDeRetencoes = item.IsIsentoDeRetencoes, NumeroDoLote = item.NumeroDoLote, PercDiferimentoIcms = item.PercDiferimentoIcms, Quantidade = item.Quantidade, TimeStamp = item.TimeStamp, ValorAcrescimosEDescontos = item.ValorAcrescimosEDescontos, ValorCofins = item.ValorCofins, ValorCofinsSt = item.ValorCofinsSt, ValorDesconto = item.ValorDesconto, ValorFrete = item.ValorFrete, ValorIcms = item.ValorIcms, ValorIcmsSt = item.ValorIcmsSt, ValorIcmsDesonerado = item.ValorIcmsDesonerado, ValorIpi = item.ValorIpi, ValorLiquido = item.ValorLiquido, ValorOutrasDespesas = item.ValorOutrasDespesas, ValorPis = item.ValorPis, ValorPisSt = item.ValorPisSt, ValorSeguro = item.ValorSeguro, ValorTotal = item.ValorTotal, ValorUnitario = item.ValorUnitario, CstIcms = item.CstIcms, CstPis = item.CstPis, CstCofins = item.CstCofins, Csosn = item.Csosn, ModalidadeBcIcms = item.ModalidadeBcIcms, ModalidadeBcIcmsSt = item.ModalidadeBcIcmsSt, ValorBcIcms = item.ValorBcIcms, ValorBcIcmsSt = item.ValorBcIcmsSt, ValorBcIcmsDesonerado = item.ValorBcIcmsDesonerado, ValorBcPis = item.ValorBcPis, ValorBcPisSt = item.ValorBcPisSt, ValorBcCofins = item.ValorBcCofins, ValorBcCofinsSt = item.ValorBcCofinsSt, AliquotaIcms = item.AliquotaIcms, AliquotaIcmsSt = item.AliquotaIcmsSt, AliquotaIcmsDesonerado = item.AliquotaIcmsDesonerado, AliquotaPis = item.AliquotaPis, AliquotaPisSt = item.AliquotaPisSt, AliquotaCofins = item.AliquotaCofins, AliquotaCofinsSt = item.AliquotaCofinsSt, MotivoDesoneracaoIcms = item.MotivoDesoneracaoIcms, PercReducaoBcIcms = item.PercReducaoBcIcms, CEnqIpi = item.CEnqIpi, CstIpi = item.CstIpi, AliquotaIpi = item.AliquotaIpi }; } }
        /// <summary>
        /// A lavoura row stores only IdItemDeNota, so the join with the item table supplies IdNota,
        /// which lets callers filter lavouras by note. Lavouras are still keyed by item when they
        /// are attached.
        /// </summary>
        public IQueryable<NotaFiscalDeSaidaBO.LavouraDeOrigem> QueryLavourasDeOrigem { get { return from lavoura in Db.GetTable<LavouraDeOrigemDeNotaFiscalDeSaidaEntity>() join itemDeNota in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>() on lavoura.IdItemDeNota equals itemDeNota.Id select new NotaFiscalDeSaidaBO.LavouraDeOrigem { Id = lavoura.Id, IdItemDeNota = lavoura.IdItemDeNota, IdNota = itemDeNota.IdNota, IdLavoura = lavoura.IdLavoura, Percentagem = lavoura.Percentagem, Quantidade = lavoura.Quantidade, TimeStamp = lavoura.TimeStamp }; } }
        /// <summary>
        /// Duplicatas have no table of their own. They are receivables whose Origem is "NF Saída",
        /// and IdOrigem holds the note id. Rows with a null IdOrigem are filtered out first, which
        /// is why IdOrigem.Value can be read without a null check.
        /// </summary>
        public IQueryable<NotaFiscalDeSaidaBO.Duplicata> QueryDuplicatas { get { return from contaAReceber in Db.GetTable<ContaAReceber>() where contaAReceber.Origem == "NF Saída" && contaAReceber.IdOrigem != null select new NotaFiscalDeSaidaBO.Duplicata { DataVencimento = contaAReceber.DataVencimento, IdContaAReceber = contaAReceber.Id, IdNota = contaAReceber.IdOrigem.Value, NumeroParcela = contaAReceber.NumeroParcela, ValorPrincipal = contaAReceber.ValorPrincipal }; } }
        public IQueryable<NotaFiscalDeSaidaBO.Volume> QueryVolumes { get { return from volume in Db.GetTable<VolumeDeNotaFiscalDeSaidaEntity>() select new NotaFiscalDeSaidaBO.Volume { Especie = volume.Especie, Id = volume.Id, IdNota = volume.IdNota, PesoBruto = volume.PesoBruto, PesoLiquido = volume.PesoLiquido, Quantidade = volume.Quantidade }; } }
        public IQueryable<NotaFiscalDeSaidaBO.Evento> QueryEventos { get { return from evento in Db.GetTable<EventoNotaFiscalDeSaidaEntity>() select new NotaFiscalDeSaidaBO.Evento { Id = evento.Id, IdNota = evento.IdNota, ArquivoXml = evento.ArquivoXml, CodigoSituacao = evento.CodigoSituacao, DataEHora = evento.DataEHora, NomeEvento = evento.NomeEvento, NumeroProtocolo = evento.NumeroProtocolo, TimeStamp = evento.TimeStamp }; } }
        public IQueryable<NotaFiscalDeSaidaBO.NotaReferenciada> QueryNotasReferenciadas { get { return from evento in Db.GetTable<NotaFiscalDeSaidaReferenciadaEntity>() select new NotaFiscalDeSaidaBO.NotaReferenciada { Id = evento.Id, IdNota = evento.IdNota, ChaveDeAcesso = evento.ChaveDeAcesso, TimeStamp = evento.TimeStamp }; } }

        /// <summary>
        /// Loads the given notes, ordered by emission date and then note number, with all their
        /// child collections. It runs eight queries in all, each filtered with idsNotas.Contains,
        /// which becomes an IN list in SQL, and it never issues one query per nota. Ids with no
        /// matching row are silently absent from the result, and an empty idsNotas returns an empty
        /// list.
        /// </summary>
        public List<NotaFiscalDeSaidaBO> Lista(IEnumerable<int> idsNotas)
        {
            var queryNotas = QueryNotas;
            queryNotas = queryNotas.Where(n => idsNotas.Contains(n.Id));
            queryNotas = queryNotas.OrderBy(n => n.DataDeEmissao).ThenBy(n => n.NumeroNotaFiscal);
            var list = queryNotas.ToList();
            // Each ToLookup runs its query at once. Looking up a key that has no rows gives an
            // empty sequence and does not throw, so a nota with no items, duplicatas or events
            // receives empty collections.
            var itens = QueryItens.Where(i => idsNotas.Contains(i.IdNota)).OrderBy(i => i.Id).ToLookup(i => i.IdNota);
            // Lavouras are filtered by note through the joined IdNota but grouped by IdItemDeNota,
            // because they are attached per item further down.
            var lavouras = QueryLavourasDeOrigem.Where(l => idsNotas.Contains(l.IdNota)).OrderBy(l => l.Id).ToLookup(l => l.IdItemDeNota);
            // Duplicatas are ordered by due date and not by id, so installments are attached in
            // due order, as Consulta also does.
            var duplicatas = QueryDuplicatas.Where(d => idsNotas.Contains(d.IdNota)).OrderBy(d => d.DataVencimento).ToLookup(d => d.IdNota);
            var volumes = QueryVolumes.Where(v => idsNotas.Contains(v.IdNota)).OrderBy(v => v.Id).ToLookup(v => v.IdNota);
            var eventos = QueryEventos.Where(e => idsNotas.Contains(e.IdNota)).OrderBy(e => e.Id).ToLookup(e => e.IdNota);
            var notas = QueryNotasReferenciadas.Where(n => idsNotas.Contains(n.IdNota)).OrderBy(n => n.Id).ToLookup(n => n.IdNota);
            var faturas = QueryFaturas.Where(f => idsNotas.Contains(f.IdNota)).ToLookup(f => f.IdNota);
            foreach (var nota in list)
            {
                nota.AdicionaItens(itens[nota.Id]);
                nota.AdicionaDuplicatas(duplicatas[nota.Id]);
                nota.AdicionaVolumes(volumes[nota.Id]);
                nota.AdicionaEventos(eventos[nota.Id]);
                nota.AdicionaNotasReferenciadas(notas[nota.Id]);
                nota.IdsFaturas.AddRange(faturas[nota.Id].Select(f => f.IdFatura));
                // This runs after AdicionaItens, so nota.Itens already holds the items loaded
                // above, and their Ids are the keys of the lavouras lookup.
                foreach (var item in nota.Itens)
                {
                    item.AdicionaLavourasDeOrigem(lavouras[item.Id]);
                }
            }
            return list;
        }
        /// <summary>
        /// Loads the notes of one state registration (IdInscricaoEstadual) whose emission day falls
        /// within the range and whose SituacaoNFe is in situacoesNFes. The bounds are compared
        /// against DataDeEmissao.Date, so a nota emitted at 15:30 on the final day is included when
        /// dataDeEmissaoFinal is that day at midnight. An empty situacoesNFes matches no notes.
        /// </summary>
        public List<NotaFiscalDeSaidaBO> Lista(int idInscricaoEstadual, DateTime dataDeEmissaoInicial, DateTime dataDeEmissaoFinal, IEnumerable<string> situacoesNFes)
        {
            // notas stays a deferred query. ToList runs it once for the result, and each child
            // query below joins against the same filter, so the database re-applies it without
            // sending a list of ids.
            var notas = QueryNotas.Where(nota => nota.IdInscricaoEstadual == idInscricaoEstadual && nota.DataDeEmissao.Date >= dataDeEmissaoInicial && nota.DataDeEmissao.Date <= dataDeEmissaoFinal && situacoesNFes.Contains(nota.SituacaoNFe));
            var list = notas.ToList();
            // Items come through a join with the filtered notes, with no explicit order, unlike in
            // the id-based Lista and in Consulta.
            var itemQuery = from nota in notas join item in QueryItens on nota.Id equals item.IdNota select item;
            var itens = itemQuery.ToLookup(i => i.IdNota);
            var lavouraQuery = from nota in notas join lavoura in QueryLavourasDeOrigem on nota.Id equals lavoura.IdNota select lavoura;
            var lavouras = lavouraQuery.ToLookup(l => l.IdItemDeNota);
            var duplicataQuery = from nota in notas join duplicata in QueryDuplicatas on nota.Id equals duplicata.IdNota select duplicata;
            var duplicatas = duplicataQuery.ToLookup(d => d.IdNota);
            var volumeQuery = from nota in notas join volume in QueryVolumes on nota.Id equals volume.IdNota select volume;
            var volumes = volumeQuery.ToLookup(v => v.IdNota);
            // Events and referenced notes are ordered by Id before grouping, so each nota receives
            // them in insertion order.
            IQueryable<NotaFiscalDeSaidaBO.Evento> eventoQuery = from nota in notas join evento in QueryEventos on nota.Id equals evento.IdNota select evento;
            var eventos = eventoQuery.OrderBy(v => v.Id).ToLookup(v => v.IdNota);
            IQueryable<NotaFiscalDeSaidaBO.NotaReferenciada> notaQuery = from nota in notas join notaReferencia in QueryNotasReferenciadas on nota.Id equals notaReferencia.IdNota select notaReferencia;
            var not = notaQuery.OrderBy(v => v.Id).ToLookup(v => v.IdNota);
            // Faturas are not joined to notas. They are filtered on their own copies of the same
            // fields: registration, emission date, situation.
            var faturaQuery = QueryFaturas.Where(fatura => fatura.IdInscricaoEstadual == idInscricaoEstadual && fatura.DataDeEmissao >= dataDeEmissaoInicial && fatura.DataDeEmissao <= dataDeEmissaoFinal && situacoesNFes.Contains(fatura.SituacaoNFe));
            var faturas = faturaQuery.ToLookup(f => f.IdNota);
            foreach (var nota in list)
            {
                nota.AdicionaItens(itens[nota.Id]);
                nota.AdicionaDuplicatas(duplicatas[nota.Id]);
                nota.AdicionaVolumes(volumes[nota.Id]);
                nota.AdicionaEventos(eventos[nota.Id]);
                nota.AdicionaNotasReferenciadas(not[nota.Id]);
                // Each fatura row contributes only its IdFatura. A nota with no fatura keeps
                // whatever IdsFaturas already held, with nothing added.
                nota.IdsFaturas.AddRange(faturas[nota.Id].Select(f => f.IdFatura).ToList());
                foreach (var item in nota.Itens)
                {
                    item.AdicionaLavourasDeOrigem(lavouras[item.Id]);
                }
            }
            return list;
        }
        /// <summary>
        /// Returns one nota with all child collections, or null when the id does not exist, and in
        /// that case no child query runs.
        /// </summary>
        public NotaFiscalDeSaidaBO Consulta(int idNota)
        {
            var nota = QueryNotas.FirstOrDefault(n => n.Id == idNota);
            if (nota != null)
            {
                // The child sets are passed to the Adiciona* methods as deferred queries, so they
                // run when those methods enumerate them and not here.
                var itens = QueryItens.Where(i => i.IdNota == nota.Id).OrderBy(i => i.Id);
                var duplicatas = QueryDuplicatas.Where(d => d.IdNota == nota.Id).OrderBy(d => d.DataVencimento);
                var volumes = QueryVolumes.Where(v => v.IdNota == nota.Id).OrderBy(v => v.Id);
                var eventos = QueryEventos.Where(e => e.IdNota == nota.Id).OrderBy(e => e.Id);
                var notasReferenciadas = QueryNotasReferenciadas.Where(n => n.IdNota == nota.Id).OrderBy(n => n.Id);
                var faturas = from fatura in QueryFaturas where fatura.IdNota == nota.Id select fatura.IdFatura;
                // Lavouras are filtered by the idNota argument, which equals nota.Id at this
                // point. They are put into a lookup so that each item can pick out its own.
                var lavouraQuery = from lavoura in QueryLavourasDeOrigem where lavoura.IdNota == idNota orderby lavoura.Id select lavoura;
                var lavouras = lavouraQuery.ToLookup(l => l.IdItemDeNota);
                nota.AdicionaItens(itens);
                nota.AdicionaDuplicatas(duplicatas);
                nota.AdicionaVolumes(volumes);
                nota.AdicionaEventos(eventos);
                nota.AdicionaNotasReferenciadas(notasReferenciadas);
                nota.IdsFaturas.AddRange(faturas);
                // Runs after AdicionaItens, so nota.Itens holds the loaded items and the lookup
                // keys match their Ids.
                foreach (var item in nota.Itens)
                {
                    item.AdicionaLavourasDeOrigem(lavouras[item.Id]);
                }
            }
            return nota;
        }
        /// <summary>
        /// Queues the full save of a nota. The header goes first, and the children follow in a
        /// fixed order. Lavouras follow items because their existing rows are found through the
        /// note's items. For a new nota nota.Id is still 0 here, so each child sync finds no
        /// existing rows and treats every child as new. Any step can throw when a child with a
        /// nonzero id has no matching row, and the steps that ran before it have already queued
        /// their changes.
        /// </summary>
        public void Salva(NotaFiscalDeSaidaBO nota)
        {
            SalvaNota(nota);
            SalvaItens(nota);
            SalvaLavourasDeOrigem(nota);
            SalvaDuplicatas(nota);
            SalvaVolumes(nota);
            SalvaEventos(nota);
            SalvaNotasReferenciadas(nota);
        }
        /// <summary>
        /// An Id of 0 means a new note to be inserted. Any other Id must match an existing row, or
        /// the method throws. In both cases the BO subscribes to the entity's PropertyChanged, so
        /// changes the entity raises after this call reach the BO's EntityChanged.
        /// </summary>
        private void SalvaNota(NotaFiscalDeSaidaBO nota)
        {
            if (nota.Id == 0)
            {
                var entity = new NotaFiscalDeSaidaEntity();
                SalvaNota(nota, entity);
                entity.PropertyChanged += nota.EntityChanged;
                Db.GetTable<NotaFiscalDeSaidaEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // Cast keeps the query typed as the entity, and FirstOrDefault returns null when
                // no row matches. That null is turned into an exception on the next line instead
                // of a silent no-op.
                var entity = Db.GetTable<NotaFiscalDeSaidaEntity>().Cast<NotaFiscalDeSaidaEntity>().Where(n => n.Id == nota.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Nota fiscal não encontrada!");
                SalvaNota(nota, entity);
                entity.PropertyChanged += nota.EntityChanged;
            }
        }
        /// <summary>
        /// Copies the BO's header fields onto the entity. Id is not set here, so an inserted row
        /// gets its id from the database.
        /// </summary>
        private void SalvaNota(NotaFiscalDeSaidaBO nota, NotaFiscalDeSaidaEntity entity)
        {
            entity.Finalidade = nota.Finalidade;
            entity.IdCliente = nota.IdCliente;
            entity.IdEmpresa = nota.IdEmpresa;
            entity.IdLocalDeEntrega = nota.IdLocalDeEntrega;
            entity.IdNaturezaDeOperacao = nota.IdNaturezaDeOperacao;
            entity.IdPedido = nota.IdPedido;
            entity.InformacoesAdicionaisFisco = nota.InformacoesAdicionaisFisco;
            entity.InformacoesComplementares = nota.InformacoesComplementares;
            entity.IsConsumidorFinal = nota.IsConsumidorFinal;
            entity.ChaveDeAcesso = nota.ChaveDeAcesso;
            entity.DataDeEmissao = nota.DataDeEmissao;
            entity.DataDeSaida = nota.DataDeSaida;
            entity.NumeroNotaFiscal = nota.NumeroNotaFiscal;
            entity.NumeroReciboSefaz = nota.NumeroReciboSefaz;
            entity.Observacoes = nota.Observacoes;
            entity.SerieNotaFiscal = nota.SerieNotaFiscal;
            entity.SituacaoNFe = nota.SituacaoNFe;
            entity.ValorAcrescimosEDescontos = nota.ValorAcrescimosEDescontos;
            entity.ValorLiquido = nota.ValorLiquido;
            entity.ValorTotalDosProdutos = nota.ValorTotalDosProdutos;
            entity.IdAnoAgricola = nota.IdAnoAgricola;
            entity.IdInscricaoEstadual = nota.IdInscricaoEstadual;
            entity.IdPesagem = nota.IdPesagem;
            // IdTipo is taken from the Tipo object and not from the BO's IdTipo, so Tipo must be
            // set before saving. A null Tipo throws here.
            entity.IdTipo = nota.Tipo.Id;
            entity.DispensaConfirmacao = nota.DispensaConfirmacao;
            entity.CodigoSituacaoSefaz = nota.CodigoSituacaoSefaz;
            entity.MotivoRejeicaoSefaz = nota.MotivoRejeicaoSefaz;
            entity.IdTransportadora = nota.IdTransportadora;
            entity.PlacaDoVeiculo = nota.PlacaDoVeiculo;
            entity.IdUnidadeDaFederacaoDoVeiculo = nota.IdUnidadeDaFederacaoDoVeiculo;
            entity.PlacaDoReboque = nota.PlacaDoReboque;
            entity.IdUnidadeDaFederacaoDoReboque = nota.IdUnidadeDaFederacaoDoReboque;
            entity.ModalidadeFrete = nota.ModalidadeFrete;
            // A null ArquivoXml on the BO keeps the stored XML. The other fields are always
            // overwritten, including with null.
            entity.ArquivoXml = nota.ArquivoXml == null ? entity.ArquivoXml : nota.ArquivoXml;
            entity.TipoDeNotaFiscal = nota.TipoDeNotaFiscal;
            Copia(nota.TimeStamp, entity.TimeStamp);
        }
        /// <summary>
        /// Syncs the note's items with the table. Existing rows are loaded into a dictionary, each
        /// BO item either inserts (Id 0) or updates and removes its own row from the dictionary,
        /// and whatever is left is deleted. Example: stored items 5, 6, 7 and BO items 5, 7 and a
        /// new one lead to updates of 5 and 7, an insert, and the deletion of 6. A BO item whose Id
        /// is not among this note's rows throws.
        /// </summary>
        private void SalvaItens(NotaFiscalDeSaidaBO nota)
        {
            var itens = Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>().Where(i => i.IdNota == nota.Id).ToDictionary(i => i.Id);
            foreach (var item in nota.Itens)
            {
                if (item.Id == 0)
                {
                    var entity = new ItemDeNotaFiscalDeSaidaEntity();
                    SalvaItem(item, entity);
                    // For items the wiring goes both ways: the entity notifies the BO through
                    // EntityChanged, and the BO notifies the entity through BOChanged.
                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;
                    Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    var entity = itens.ContainsKey(item.Id) ? itens[item.Id] : null;
                    if (entity == null) throw new Exception("Item de nota fiscal não encontrado!");
                    // Removing a matched row is what marks it as kept. Only rows still in the
                    // dictionary after the loop are deleted.
                    itens.Remove(item.Id);
                    SalvaItem(item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;
                }
            }
            if (itens.Values.Any()) Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>().DeleteAllOnSubmit(itens.Values);
        }
        /// <summary>
        /// Turns "not set" values into nulls. A CfopSaida of 0 is stored as null. A null coding
        /// stores nulls for its account, cost centre and business unit. A coding whose
        /// IdContaContabil is 0 stores a null account but still writes its cost centre and business
        /// unit.
        /// </summary>
        private void SalvaItem(NotaFiscalDeSaidaBO.Item item, ItemDeNotaFiscalDeSaidaEntity entity)
        {
            entity.CfopSaida = item.CfopSaida == 0 ? null : item.CfopSaida;
            entity.CodigoBeneficioFiscalUF = item.CodigoBeneficioFiscalUF;
            entity.Especificacoes = item.Especificacoes;
            entity.IdCentroDeCusto = item.CodificacaoDoCredito?.IdCentroDeCusto;
            entity.IdCentroDeCustoDebito = item.CodificacaoDoDebito?.IdCentroDeCusto;
            // The ?. yields null when CodificacaoDoDebito is null, and null == 0 is false, so the
            // null passes through the conditional unchanged. Example: a coding with
            // IdContaContabil 12 stores 12, one with 0 stores null, and a missing coding stores
            // null.
            entity.IdContaDebito = item.CodificacaoDoDebito?.IdContaContabil == 0 ? default(int?) : item.CodificacaoDoDebito?.IdContaContabil;
            entity.IdContaDeReceita = item.CodificacaoDoCredito?.IdContaContabil == 0 ? default(int?) : item.CodificacaoDoCredito?.IdContaContabil;
            entity.IdItem = item.IdItem;
            entity.IdNota = item.IdNota;
            entity.NumeroDoLote = item.NumeroDoLote;
            entity.IdImovelRural = item.IdImovelRural;
            entity.IdLocalDeArmazenagem = item.IdLocalDeArmazenagem;
            entity.IdRomaneio = item.IdRomaneio;
            entity.IdUnidadeDeMedida = item.IdUnidadeDeMedida;
            entity.IdUnidadeDeNegocio = item.CodificacaoDoCredito?.IdUnidadeDeNegocio;
            entity.IdUnidadeDeNegocioDebito = item.CodificacaoDoDebito?.IdUnidadeDeNegocio;
            entity.IdContratoDeVendaDeGraos = item.IdContratoDeVendaDeGraos;
            entity.IsIsentoDeRetencoes = item.IsIsentoDeRetencoes;
            entity.PercDiferimentoIcms = item.PercDiferimentoIcms;
            entity.Quantidade = item.Quantidade;
            entity.ValorAcrescimosEDescontos = item.ValorAcrescimosEDescontos;
            entity.ValorCofins = item.ValorCofins;
            entity.ValorCofinsSt = item.ValorCofinsSt;
            entity.ValorDesconto = item.ValorDesconto;
            entity.ValorFrete = item.ValorFrete;
            entity.ValorIcms = item.ValorIcms;
            entity.ValorIcmsSt = item.ValorIcmsSt;
            entity.ValorIcmsDesonerado = item.ValorIcmsDesonerado;
            entity.ValorIpi = item.ValorIpi;
            entity.ValorLiquido = item.ValorLiquido;
            entity.ValorOutrasDespesas = item.ValorOutrasDespesas;
            entity.ValorPis = item.ValorPis;
            entity.ValorPisSt = item.ValorPisSt;
            entity.ValorSeguro = item.ValorSeguro;
            entity.ValorTotal = item.ValorTotal;
            entity.ValorUnitario = item.ValorUnitario;
            entity.IdContratoDeServicos = item.IdContratoDeServicos;
            entity.CstIcms = item.CstIcms;
            entity.CstPis = item.CstPis;
            entity.CstCofins = item.CstCofins;
            entity.Csosn = item.Csosn;
            entity.ModalidadeBcIcms = item.ModalidadeBcIcms;
            entity.ModalidadeBcIcmsSt = item.ModalidadeBcIcmsSt;
            entity.ValorBcIcms = item.ValorBcIcms;
            entity.ValorBcIcmsSt = item.ValorBcIcmsSt;
            entity.ValorBcIcmsDesonerado = item.ValorBcIcmsDesonerado;
            entity.ValorBcPis = item.ValorBcPis;
            entity.ValorBcPisSt = item.ValorBcPisSt;
            entity.ValorBcCofins = item.ValorBcCofins;
            entity.ValorBcCofinsSt = item.ValorBcCofinsSt;
            entity.AliquotaIcms = item.AliquotaIcms;
            entity.AliquotaIcmsSt = item.AliquotaIcmsSt;
            entity.AliquotaIcmsDesonerado = item.AliquotaIcmsDesonerado;
            entity.AliquotaPis = item.AliquotaPis;
            entity.AliquotaPisSt = item.AliquotaPisSt;
            entity.AliquotaCofins = item.AliquotaCofins;
            entity.AliquotaCofinsSt = item.AliquotaCofinsSt;
            entity.MotivoDesoneracaoIcms = item.MotivoDesoneracaoIcms;
            entity.PercReducaoBcIcms = item.PercReducaoBcIcms;
            entity.CEnqIpi = item.CEnqIpi;
            entity.CstIpi = item.CstIpi;
            entity.AliquotaIpi = item.AliquotaIpi;
            Copia(item.TimeStamp, entity.TimeStamp);
        }
        /// <summary>
        /// Uses the same insert, update, delete-leftovers sync as SalvaItens, across all items of
        /// the nota. Existing lavouras are found through a join with this note's item rows, so
        /// lavouras of items that SalvaItens just queued for deletion are also in the dictionary
        /// and are deleted unless some BO item still lists them.
        /// </summary>
        private void SalvaLavourasDeOrigem(NotaFiscalDeSaidaBO nota)
        {
            var itemQuery = from item in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>() join lavoura in Db.GetTable<LavouraDeOrigemDeNotaFiscalDeSaidaEntity>() on item.Id equals lavoura.IdItemDeNota where item.IdNota == nota.Id select lavoura;
            var lavouras = itemQuery.ToDictionary(e => e.Id);
            foreach (var item in nota.Itens)
            {
                foreach (var lavoura in item.LavourasDeOrigem)
                {
                    if (lavoura.Id == 0)
                    {
                        var entity = new LavouraDeOrigemDeNotaFiscalDeSaidaEntity();
                        SalvaLavouraDeOrigem(lavoura, entity);
                        entity.PropertyChanged += lavoura.EntityChanged;
                        lavoura.PropertyChanged += entity.BOChanged;
                        Db.GetTable<LavouraDeOrigemDeNotaFiscalDeSaidaEntity>().InsertOnSubmit(entity);
                    }
                    else
                    {
                        // The dictionary holds lavouras of all the note's items. A lavoura is
                        // matched by its own Id, whichever item it is now listed under.
                        var entity = lavouras.ContainsKey(lavoura.Id) ? lavouras[lavoura.Id] : null;
                        if (entity == null) throw new Exception("Item de nota fiscal não encontrado!");
                        lavouras.Remove(lavoura.Id);
                        SalvaLavouraDeOrigem(lavoura, entity);
                        entity.PropertyChanged += lavoura.EntityChanged;
                        lavoura.PropertyChanged += entity.BOChanged;
                    }
                }
            }
            if (lavouras.Values.Any()) Db.GetTable<LavouraDeOrigemDeNotaFiscalDeSaidaEntity>().DeleteAllOnSubmit(lavouras.Values);
        }
        private void SalvaLavouraDeOrigem(NotaFiscalDeSaidaBO.LavouraDeOrigem lavoura, LavouraDeOrigemDeNotaFiscalDeSaidaEntity entity)
        {
            entity.IdItemDeNota = lavoura.IdItemDeNota;
            entity.IdLavoura = lavoura.IdLavoura;
            entity.Percentagem = lavoura.Percentagem;
            entity.Quantidade = lavoura.Quantidade;
            Copia(lavoura.TimeStamp, entity.TimeStamp);
        }
        /// <summary>
        /// Syncs duplicatas with the receivables whose Origem is "NF Saída" and whose IdOrigem is
        /// this nota. A duplicata with IdContaAReceber 0 inserts a new receivable. Any other value
        /// must be among this note's receivables, or the method throws. Receivables no longer
        /// listed on the nota are deleted.
        /// </summary>
        private void SalvaDuplicatas(NotaFiscalDeSaidaBO nota)
        {
            var duplicatas = Db.GetTable<ContaAReceber>().Where(c => c.Origem == "NF Saída" && c.IdOrigem == nota.Id).ToDictionary(i => i.Id);
            foreach (var duplicata in nota.Duplicatas)
            {
                if (duplicata.IdContaAReceber == 0)
                {
                    var entity = new ContaAReceber();
                    SalvaDuplicata(nota, duplicata, entity);
                    entity.PropertyChanged += duplicata.ContaAReceberChanged;
                    // Only new receivables subscribe to the note's PropertyChanged through
                    // OrigemChanged. Updated ones are not re-subscribed here.
                    nota.PropertyChanged += entity.OrigemChanged;
                    Db.GetTable<ContaAReceber>().InsertOnSubmit(entity);
                }
                else
                {
                    var entity = duplicatas.ContainsKey(duplicata.IdContaAReceber) ? duplicatas[duplicata.IdContaAReceber] : null;
                    if (entity == null) throw new Exception(string.Format("Conta a receber {0} não encontrada!", duplicata.IdContaAReceber));
                    duplicatas.Remove(duplicata.IdContaAReceber);
                    // An updated receivable keeps its existing handlers. Only its fields are
                    // rewritten.
                    SalvaDuplicata(nota, duplicata, entity);
                }
            }
            if (duplicatas.Values.Any()) Db.GetTable<ContaAReceber>().DeleteAllOnSubmit(duplicatas.Values);
        }
        /// <summary>
        /// Fills a receivable from the nota header and one duplicata. IdAnoAgricola.Value throws
        /// when the nota has no crop year, and SerieNotaFiscal.Trim throws when the series is null,
        /// so a nota with duplicatas needs both.
        /// </summary>
        private void SalvaDuplicata(NotaFiscalDeSaidaBO nota, NotaFiscalDeSaidaBO.Duplicata duplicata, ContaAReceber entity)
        {
            // Only the date part of the emission is kept. The cash-flow date equals the due date.
            entity.DataEmissao = nota.DataDeEmissao.Date;
            entity.DataFluxoDeCaixa = duplicata.DataVencimento;
            entity.DataVencimento = duplicata.DataVencimento;
            entity.IdAnoAgricola = nota.IdAnoAgricola.Value;
            entity.IdCliente = nota.IdCliente;
            entity.IdEmpresa = nota.IdEmpresa;
            entity.IdNotaFiscal = duplicata.IdNota;
            entity.IdUnidadeDeNegocio = duplicata.IdUnidadeDeNegocio;
            entity.IdMoeda = 1;
            entity.IdOrigem = nota.Id;
            // Example: number "123" and series " 1 " give the document number "123/1".
            entity.NumeroDocumento = nota.NumeroNotaFiscal + "/" + nota.SerieNotaFiscal.Trim();
            entity.NumeroParcela = duplicata.NumeroParcela;
            entity.Origem = "NF Saída";
            entity.Tipo = "Titulo";
            entity.ValorPrincipal = duplicata.ValorPrincipal;
            // Extra charges and discounts come from the duplicata only when the nota has an
            // IdPedido. Otherwise the entity's current values are kept, which is the entity's
            // default for a new receivable.
            entity.ValorDeOutrosAcrescimosAReceber = nota.IdPedido == null ? entity.ValorDeOutrosAcrescimosAReceber : duplicata.ValorDosAcrescimosAReceber;
            entity.ValorDosDescontosAAplicar = nota.IdPedido == null ? entity.ValorDosDescontosAAplicar : duplicata.ValorDosDescontosAAplicar;
            entity.Observacoes = nota.Observacoes.Truncate(150);
        }
        /// <summary>
        /// Syncs volumes with the same insert, update, delete-leftovers pattern as SalvaItens: Id 0
        /// inserts, a known Id updates and is taken out of the dictionary, an unknown Id throws,
        /// and leftovers are deleted.
        /// </summary>
        private void SalvaVolumes(NotaFiscalDeSaidaBO nota)
        {
            var volumes = Db.GetTable<VolumeDeNotaFiscalDeSaidaEntity>().Where(v => v.IdNota == nota.Id).ToDictionary(i => i.Id);
            foreach (var volume in nota.Volumes)
            {
                if (volume.Id == 0)
                {
                    var entity = new VolumeDeNotaFiscalDeSaidaEntity();
                    SalvaVolume(volume, entity);
                    entity.PropertyChanged += volume.EntityChanged;
                    volume.PropertyChanged += entity.BOChanged;
                    Db.GetTable<VolumeDeNotaFiscalDeSaidaEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    var entity = volumes.ContainsKey(volume.Id) ? volumes[volume.Id] : null;
                    if (entity == null) throw new Exception("Volume de nota fiscal não encontrado!");
                    volumes.Remove(volume.Id);
                    SalvaVolume(volume, entity);
                    entity.PropertyChanged += volume.EntityChanged;
                    volume.PropertyChanged += entity.BOChanged;
                }
            }
            if (volumes.Values.Any()) Db.GetTable<VolumeDeNotaFiscalDeSaidaEntity>().DeleteAllOnSubmit(volumes.Values);
        }
        /// <summary>
        /// Static because it only copies fields. Unlike the other mappers it does not copy a
        /// TimeStamp.
        /// </summary>
        private static void SalvaVolume(NotaFiscalDeSaidaBO.Volume volume, VolumeDeNotaFiscalDeSaidaEntity entity)
        {
            entity.IdNota = volume.IdNota;
            entity.Especie = volume.Especie;
            entity.PesoBruto = volume.PesoBruto;
            entity.PesoLiquido = volume.PesoLiquido;
            entity.Quantidade = volume.Quantidade;
        }
        /// <summary>
        /// Syncs events with the same pattern as SalvaVolumes. Events left out of nota.Eventos are
        /// deleted.
        /// </summary>
        private void SalvaEventos(NotaFiscalDeSaidaBO nota)
        {
            var eventos = Db.GetTable<EventoNotaFiscalDeSaidaEntity>().Where(e => e.IdNota == nota.Id).ToDictionary(i => i.Id);
            foreach (var evento in nota.Eventos)
            {
                if (evento.Id == 0)
                {
                    var entity = new EventoNotaFiscalDeSaidaEntity();
                    SalvaEvento(evento, entity);
                    entity.PropertyChanged += evento.EntityChanged;
                    evento.PropertyChanged += entity.BOChanged;
                    Db.GetTable<EventoNotaFiscalDeSaidaEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    var entity = eventos.ContainsKey(evento.Id) ? eventos[evento.Id] : null;
                    if (entity == null) throw new Exception("Evento de nota fiscal não encontrado!");
                    eventos.Remove(evento.Id);
                    SalvaEvento(evento, entity);
                    entity.PropertyChanged += evento.EntityChanged;
                    evento.PropertyChanged += entity.BOChanged;
                }
            }
            if (eventos.Values.Any()) Db.GetTable<EventoNotaFiscalDeSaidaEntity>().DeleteAllOnSubmit(eventos.Values);
        }
        /// <summary>
        /// Saves a single event without touching the nota or its other children. Id 0 inserts. Any
        /// other Id must exist anywhere in the event table, and it is not checked against a
        /// particular nota.
        /// </summary>
        public void SalvaEvento(NotaFiscalDeSaidaBO.Evento evento)
        {
            var eventos = Db.GetTable<EventoNotaFiscalDeSaidaEntity>();
            if (evento.Id == 0)
            {
                var entity = new EventoNotaFiscalDeSaidaEntity();
                SalvaEvento(evento, entity);
                entity.PropertyChanged += evento.EntityChanged;
                evento.PropertyChanged += entity.BOChanged;
                Db.GetTable<EventoNotaFiscalDeSaidaEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = eventos.Cast<EventoNotaFiscalDeSaidaEntity>().Where(e => e.Id == evento.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Evento de nota fiscal não encontrado!");
                SalvaEvento(evento, entity);
                entity.PropertyChanged += evento.EntityChanged;
                evento.PropertyChanged += entity.BOChanged;
            }
        }
        /// <summary>
        /// Copies the event fields, including the XML, and leaves Id and TimeStamp alone.
        /// </summary>
        private static void SalvaEvento(NotaFiscalDeSaidaBO.Evento evento, EventoNotaFiscalDeSaidaEntity entity)
        {
            entity.IdNota = evento.IdNota;
            entity.ArquivoXml = evento.ArquivoXml;
            entity.CodigoSituacao = evento.CodigoSituacao;
            entity.DataEHora = evento.DataEHora;
            entity.NomeEvento = evento.NomeEvento;
            entity.NumeroProtocolo = evento.NumeroProtocolo;
        }
        /// <summary>
        /// Referenced notes are not matched by id. All stored rows of this nota are queued for
        /// deletion and every BO entry is inserted again as a new row, so after submit they get new
        /// ids, and their old ids from the BO are not reused.
        /// </summary>
        private void SalvaNotasReferenciadas(NotaFiscalDeSaidaBO nota)
        {
            var table = Db.GetTable<NotaFiscalDeSaidaReferenciadaEntity>();
            var notasReferenciadasAntigas = table.Where(e => e.IdNota == nota.Id);
            // DeleteAllOnSubmit enumerates the query here, so the rows to delete are the ones
            // stored before this save. The inserts queued below are not among them.
            table.DeleteAllOnSubmit(notasReferenciadasAntigas);
            foreach (var notaReferenciada in nota.NotasReferenciadas)
            {
                var entity = new NotaFiscalDeSaidaReferenciadaEntity();
                SalvaNotasReferenciadas(notaReferenciada, entity);
                entity.PropertyChanged += notaReferenciada.EntityChanged;
                notaReferenciada.PropertyChanged += entity.BOChanged;
                Db.GetTable<NotaFiscalDeSaidaReferenciadaEntity>().InsertOnSubmit(entity);
            }
        }
        private static void SalvaNotasReferenciadas(NotaFiscalDeSaidaBO.NotaReferenciada notaReferenciada, NotaFiscalDeSaidaReferenciadaEntity entity)
        {
            // Forces Id to 0 so the row is inserted with a database-generated id, whatever Id the
            // BO carried.
            entity.Id = 0;
            entity.IdNota = notaReferenciada.IdNota;
            entity.ChaveDeAcesso = notaReferenciada.ChaveDeAcesso;
        }
        /// <summary>
        /// Updates only the receipt number on the tracked note row, leaving the other fields as
        /// stored, and throws when the note does not exist.
        /// </summary>
        public void SalvaReciboNFe(int idNota, string numeroReciboSefaz)
        {
            var nota = Db.GetTable<NotaFiscalDeSaidaEntity>().Cast<NotaFiscalDeSaidaEntity>().Where(n => n.Id == idNota).FirstOrDefault();
            if (nota == null) throw new Exception("Nota fiscal não encontrada!");
            nota.NumeroReciboSefaz = numeroReciboSefaz;
        }
        /// <summary>
        /// Queues the deletion of the note row only. This method queues nothing for the child
        /// tables.
        /// </summary>
        public void Exclui(int idNota)
        {
            var nota = Db.GetTable<NotaFiscalDeSaidaEntity>().Cast<NotaFiscalDeSaidaEntity>().Where(n => n.Id == idNota).FirstOrDefault();
            if (nota == null) throw new Exception("Nota fiscal não encontrada!");
            Db.GetTable<NotaFiscalDeSaidaEntity>().DeleteOnSubmit(nota);
        }
        /// <summary>
        /// Sets DispensaConfirmacao on every listed nota, or throws when any id is missing. The
        /// check compares counts, so duplicate ids also throw: ids {4, 4} load one row against a
        /// count of 2. ids is enumerated twice, once in the query and once in Count.
        /// </summary>
        public void DispensaConfirmacaoDeEntrega(IEnumerable<int> ids)
        {
            var table = Db.GetTable<NotaFiscalDeSaidaEntity>();
            var notas = table.Where(f => ids.Contains(f.Id)).ToList();

            // The check runs before any flag is changed, so a missing id leaves every row in the
            // list untouched.
            if (notas.Count != ids.Count())
            {
                throw new Exception("Uma ou mais notas não foram encontradas!");
            }

            foreach (var nota in notas)
            {
                nota.DispensaConfirmacao = true;
            }
        }
        /// <summary>
        /// Clears the flag on the tracked row. The change is stored when Db's changes are
        /// submitted.
        /// </summary>
        public void CancelaDispensaDeConfirmacaoDeEntrega(int id)
        {
            var nota = Db.GetTable<NotaFiscalDeSaidaEntity>().Cast<NotaFiscalDeSaidaEntity>().Where(n => n.Id == id).FirstOrDefault();
            nota.DispensaConfirmacao = false;
        }
        /// <summary>
        /// Returns the highest note number of a state registration, converted to int, or 0. Any
        /// exception is caught and turned into 0, which covers a registration with no notes, where
        /// Max over an empty set throws, and a number that cannot be converted.
        /// </summary>
        public int ConsultaNumeroDaUltimaNota(int idInscricaoEstadual)
        {
            try { return Db.GetTable<NotaFiscalDeSaidaEntity>().Where(n => n.IdInscricaoEstadual == idInscricaoEstadual).Select(n => Convert.ToInt32(n.NumeroNotaFiscal)).Max(); }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// A flat row that pairs a fatura id with a note id and the note's registration, situation
        /// and emission date, which are the fields the fatura filters in Lista compare.
        /// </summary>
        public class Fatura
        {
            public int IdFatura { get; set; }
            public int IdNota { get; set; }
            public int IdInscricaoEstadual { get; set; }
            public string SituacaoNFe { get; set; }
            public DateTime DataDeEmissao { get; set; }
        }
    }
}
