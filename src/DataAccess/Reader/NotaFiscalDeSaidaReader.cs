/*
 * Loads outgoing invoices (notas fiscais de saída) with their child records into
 * NotaFiscalDeSaidaDTO objects, and answers a few single-value lookups on the same tables. The
 * three private IQueryable properties here map entity tables onto the DTO's nested Volume, Evento
 * and NotaReferenciada types. Lista and the Consulta overloads use them alongside QueryNotas,
 * QueryItens, QueryDuplicatas and QueryLavourasDeOrigem from the other part of this partial class.
 * Each loader first fetches the invoice rows and then attaches the child collections. It calls
 * CalculaTotaisDosItens only after Itens and the other collections are assigned, and it fills each
 * item's LavourasDeOrigem last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using static DataTransfer.DTO.NotaFiscalDeSaidaDTO;
using Infra.TypeExtension;
using DataTransfer.Proxy;

namespace DataAccess.Reader
{
    public partial class NotaFiscalDeSaidaReader : BasicReader
    {
        /// <summary>
        /// Kept as an IQueryable and not materialized, so a caller's where and orderby clauses are
        /// composed with this projection before Db runs anything; the same holds for QueryEventos
        /// and QueryNotasReferenciadas.
        /// </summary>
        IQueryable<Volume> QueryVolumes
        {
            get
            {
                var query = from volume in Db.GetTable<VolumeDeNotaFiscalDeSaidaEntity>()
                            select new Volume
                            {
                                Especie = volume.Especie,
                                Id = volume.Id,
                                IdNota = volume.IdNota,
                                PesoBruto = volume.PesoBruto,
                                PesoLiquido = volume.PesoLiquido,
                                Quantidade = volume.Quantidade
                            };

                return query;
            }
        }

        IQueryable<Evento> QueryEventos
        {
            get
            {
                // Carries ArquivoXml for every event row, so each query on this property brings
                // the stored XML along with the event's status and protocol fields.
                var query = from evento in Db.GetTable<EventoNotaFiscalDeSaidaEntity>()
                            select new Evento
                            {
                                Id = evento.Id,
                                IdNota = evento.IdNota,
                                ArquivoXml = evento.ArquivoXml,
                                CodigoSituacao = evento.CodigoSituacao,
                                DataEHora = evento.DataEHora,
                                NomeEvento = evento.NomeEvento,
                                NumeroProtocolo = evento.NumeroProtocolo
                            };

                return query;
            }
        }

        IQueryable<NotaReferenciada> QueryNotasReferenciadas
        {
            get
            {
                var query = from nota in Db.GetTable<NotaFiscalDeSaidaReferenciadaEntity>()
                            select new NotaReferenciada
                            {
                                Id = nota.Id,
                                IdNota = nota.IdNota,
                                ChaveDeAcesso = nota.ChaveDeAcesso
                            };

                return query;
            }
        }

        /// <summary>
        /// Batch loader: runs one query per child kind for all requested ids instead of one per
        /// invoice, then distributes the rows in memory. An empty idsNotas gives an empty list; ids
        /// with no matching invoice are simply absent, and a repeated id does not duplicate an
        /// invoice because the filter is a Contains test.
        /// </summary>
        public List<NotaFiscalDeSaidaDTO> Lista(IEnumerable<int> idsNotas)
        {
            var queryNotas = QueryNotas;

            // Invoices come back ordered by emission date and then by NumeroNotaFiscal, and the
            // returned list keeps that order.
            queryNotas = from nota in queryNotas
                         where idsNotas.Contains(nota.Id)

                         orderby
                         nota.DataDeEmissao,
                         nota.NumeroNotaFiscal

                         select nota;

            var notas = queryNotas.ToList();

            var itensDeNota = from item in QueryItens
                              where idsNotas.Contains(item.IdNota)
                              orderby item.Id
                              select item;

            // A lookup returns an empty sequence for a missing key, so an invoice with no items,
            // or no duplicatas, volumes and so on below, gets an empty collection rather than
            // null.
            var ordenadorDeItens = itensDeNota.ToLookup(i => i.IdNota);

            var lavourasDeOrigem = from lavoura in QueryLavourasDeOrigem
                                   where idsNotas.Contains(lavoura.IdNota)
                                   orderby lavoura.Id
                                   select lavoura;

            // Keyed by item id, not invoice id, because origin lavouras are attached per item in
            // the loop below.
            var ordenadorDeLavourasDeOrigem = lavourasDeOrigem.ToLookup(l => l.IdItemDeNota);

            // Duplicatas are ordered by due date, and each invoice's list keeps that order; the
            // other child kinds are ordered by Id.
            var duplicatas = from duplicata in QueryDuplicatas
                             where idsNotas.Contains(duplicata.IdNota)
                             orderby duplicata.DataVencimento
                             select duplicata;

            var ordenadorDeDuplicatas = duplicatas.ToLookup(d => d.IdNota);

            var volumes = from volume in QueryVolumes
                          where idsNotas.Contains(volume.IdNota)
                          orderby volume.Id
                          select volume;

            var ordenadorDeVolumes = volumes.ToLookup(v => v.IdNota);

            var eventos = from evento in QueryEventos
                          where idsNotas.Contains(evento.IdNota)
                          orderby evento.Id
                          select evento;

            var ordenadorDeVEventos = eventos.ToLookup(v => v.IdNota);

            var notasReferenciadas = from nota in QueryNotasReferenciadas
                                     where idsNotas.Contains(nota.IdNota)
                                     orderby nota.Id
                                     select nota;

            var ordenadorDeNotasReferenciadas = notasReferenciadas.ToLookup(v => v.IdNota);

            // Items, volumes and events are wrapped in BindingList, while duplicatas and
            // referenced invoices stay plain List, matching the property types being assigned.
            foreach (var nota in notas)
            {
                nota.Itens = new BindingList<Item>(ordenadorDeItens[nota.Id].ToList());
                nota.Duplicatas = ordenadorDeDuplicatas[nota.Id].ToList();
                nota.Volumes = new BindingList<Volume>(ordenadorDeVolumes[nota.Id].ToList());
                nota.Eventos = new BindingList<Evento>(ordenadorDeVEventos[nota.Id].ToList());
                nota.NotasReferenciadas = ordenadorDeNotasReferenciadas[nota.Id].ToList();

                // Called after all five collections above are in place, so it runs on the rows
                // just loaded for this invoice.
                nota.CalculaTotaisDosItens();

                foreach (var item in nota.Itens)
                    item.LavourasDeOrigem = ordenadorDeLavourasDeOrigem[item.Id].ToList();
            }

            return notas;
        }

        /// <summary>
        /// Returns null when no invoice has this id. Unlike the other overloads, it also resolves
        /// LocalDeEntrega and fills each item's grain sale contract description.
        /// </summary>
        public NotaFiscalDeSaidaDTO Consulta(int idNota)
        {
            NotaFiscalDeSaidaDTO nota = (from n in QueryNotas
                                         where n.Id == idNota
                                         select n).FirstOrDefault();

            if (nota != null)
            {
                var itensDeNota = from i in QueryItens
                                  where i.IdNota == nota.Id
                                  orderby i.Id
                                  select i;

                var duplicatas = from d in QueryDuplicatas
                                 where d.IdNota == nota.Id
                                 orderby d.DataVencimento
                                 select d;

                var volumes = from v in QueryVolumes
                              where v.IdNota == nota.Id
                              orderby v.Id
                              select v;

                var eventos = from v in QueryEventos
                              where v.IdNota == nota.Id
                              orderby v.Id
                              select v;

                var notasReferenciadas = from v in QueryNotasReferenciadas
                                         where v.IdNota == nota.Id
                                         orderby v.Id
                                         select v;

                // No orderby here, so the order of each item's LavourasDeOrigem is whatever the
                // database returns, whereas Lista sorts them by Id.
                var lavourasDeOrigem = from l in this.QueryLavourasDeOrigem
                                       where l.IdNota == nota.Id
                                       select l;

                var ordenadorDeLavourasDeOrigem = lavourasDeOrigem.ToLookup(l => l.IdItemDeNota);

                // Goes through ClienteFornecedorReader only when IdLocalDeEntrega has a value;
                // otherwise LocalDeEntrega is explicitly set to null.
                nota.LocalDeEntrega = nota.IdLocalDeEntrega.HasValue ? new ClienteFornecedorReader().ConsultaClienteFornecedor(nota.IdLocalDeEntrega.Value) : null;

                nota.Itens = new BindingList<Item>(itensDeNota.ToList());
                nota.Duplicatas = duplicatas.ToList();
                nota.Volumes = new BindingList<Volume>(volumes.ToList());
                nota.Eventos = new BindingList<Evento>(eventos.ToList());
                nota.NotasReferenciadas = notasReferenciadas.ToList();

                nota.CalculaTotaisDosItens();

                foreach (var item in nota.Itens)
                    item.LavourasDeOrigem = ordenadorDeLavourasDeOrigem[item.Id].ToList();

                // Deferred over nota.Itens, so both Any and ListaContratos enumerate it. Distinct
                // means items sharing a contract id, for example 3, 3 and 5, send only 3 and 5.
                var idsDeContratoDeVendaDeGraos = nota.Itens.Where(i => i.IdContratoDeVendaDeGraos.HasValue).Select(i => i.IdContratoDeVendaDeGraos.Value).Distinct();

                if (idsDeContratoDeVendaDeGraos.Any())
                {
                    var contratoDeVendaDeGraos = new ContratoDeVendaDeGraosReader().ListaContratos(idsDeContratoDeVendaDeGraos);

                    // ToDictionary throws if ListaContratos returns two contracts with the same
                    // IdContrato.
                    var dicContratoDeVendaDesGraos = contratoDeVendaDeGraos.ToDictionary(c => c.IdContrato, c => c);

                    foreach (var item in nota.Itens)
                    {
                        if (item.IdContratoDeVendaDeGraos == null) continue;

                        // An item whose contract id is not among the returned contracts keeps its
                        // current description instead of failing.
                        if (!dicContratoDeVendaDesGraos.ContainsKey(item.IdContratoDeVendaDeGraos.Value)) continue;

                        item.DescricaoDoContratoDeVendaDeGraos = dicContratoDeVendaDesGraos[item.IdContratoDeVendaDeGraos.Value].Descricao;
                    }
                }
            }

            return nota;
        }

        /// <summary>
        /// Matches either by access key or by company, number and series. The key branch applies
        /// only when chaveDeAcesso is not null, so passing null falls back to the number triple.
        /// For example, key null, company 2, number "15" and series "1" finds that company's note
        /// 15 of series 1. With no ordering, the row picked when several match is left to the
        /// database. Returns null on no match.
        /// </summary>
        public NotaFiscalDeSaidaDTO Consulta(string chaveDeAcesso, int idEmpresa, string numeroDaNota, string serieDaNota)
        {
            var queryNotas = from n in QueryNotas
                             where ((chaveDeAcesso != null && n.ChaveDeAcesso != null && n.ChaveDeAcesso == chaveDeAcesso) ||
                                   (n.IdEmpresa == idEmpresa && n.NumeroNotaFiscal == numeroDaNota && n.SerieNotaFiscal == serieDaNota))
                             select n;

            var nota = queryNotas.FirstOrDefault();

            if (nota != null)
            {
                var itensDeNota = from i in QueryItens
                                  where i.IdNota == nota.Id
                                  orderby i.Id
                                  select i;

                var duplicatas = from d in QueryDuplicatas
                                 where d.IdNota == nota.Id
                                 orderby d.DataVencimento
                                 select d;

                var volumes = from v in QueryVolumes
                              where v.IdNota == nota.Id
                              orderby v.Id
                              select v;

                var eventos = from v in QueryEventos
                              where v.IdNota == nota.Id
                              orderby v.Id
                              select v;

                var notasReferenciadas = from v in QueryNotasReferenciadas
                                         where v.IdNota == nota.Id
                                         orderby v.Id
                                         select v;

                // As in the id overload, lavouras are not sorted here. This overload does not load
                // LocalDeEntrega or contract descriptions.
                var lavourasDeOrigem = from l in this.QueryLavourasDeOrigem
                                       where l.IdNota == nota.Id
                                       select l;

                var ordenadorDeLavourasDeOrigem = lavourasDeOrigem.ToLookup(l => l.IdItemDeNota);

                nota.Itens = new BindingList<Item>(itensDeNota.ToList());
                nota.Duplicatas = duplicatas.ToList();
                nota.Volumes = new BindingList<Volume>(volumes.ToList());
                nota.Eventos = new BindingList<Evento>(eventos.ToList());
                nota.NotasReferenciadas = notasReferenciadas.ToList();

                nota.CalculaTotaisDosItens();

                foreach (var item in nota.Itens)
                    item.LavourasDeOrigem = ordenadorDeLavourasDeOrigem[item.Id].ToList();
            }

            return nota;
        }

        /// <summary>
        /// A null receipt number throws before any query runs. An unmatched receipt returns null,
        /// and, as with the key lookup, LocalDeEntrega and contract descriptions stay unset.
        /// </summary>
        public NotaFiscalDeSaidaDTO Consulta(string numeroReciboSefaz)
        {
            if (numeroReciboSefaz == null)
                throw new Exception("Número do recibo da Sefaz não informado!");

            var queryNotas = from n in QueryNotas
                             where n.NumeroReciboSefaz == numeroReciboSefaz
                             select n;

            var nota = queryNotas.FirstOrDefault();

            if (nota != null)
            {
                var itensDeNota = from i in QueryItens
                                  where i.IdNota == nota.Id
                                  orderby i.Id
                                  select i;

                var duplicatas = from d in QueryDuplicatas
                                 where d.IdNota == nota.Id
                                 orderby d.DataVencimento
                                 select d;

                var volumes = from v in QueryVolumes
                              where v.IdNota == nota.Id
                              orderby v.Id
                              select v;

                var eventos = from v in QueryEventos
                              where v.IdNota == nota.Id
                              orderby v.Id
                              select v;

                var notasReferenciadas = from v in QueryNotasReferenciadas
                                         where v.IdNota == nota.Id
                                         orderby v.Id
                                         select v;

                var lavourasDeOrigem = from l in this.QueryLavourasDeOrigem
                                       where l.IdNota == nota.Id
                                       select l;

                var ordenadorDeLavourasDeOrigem = lavourasDeOrigem.ToLookup(l => l.IdItemDeNota);

                nota.Itens = new BindingList<Item>(itensDeNota.ToList());
                nota.Duplicatas = duplicatas.ToList();
                nota.Volumes = new BindingList<Volume>(volumes.ToList());
                nota.Eventos = new BindingList<Evento>(eventos.ToList());
                nota.NotasReferenciadas = notasReferenciadas.ToList();

                nota.CalculaTotaisDosItens();

                foreach (var item in nota.Itens)
                    item.LavourasDeOrigem = ordenadorDeLavourasDeOrigem[item.Id].ToList();
            }

            return nota;
        }

        public string ConsultaArquivoXml(int idNota)
        {
            // Reads only the XML column, so the invoice and its children are not loaded. Returns
            // null when the id does not exist.
            var queryNota = from nota in Db.GetTable<NotaFiscalDeSaidaEntity>()
                            where nota.Id == idNota
                            select nota.ArquivoXml;

            string arquivoXmlDaNotaFiscal = queryNota.FirstOrDefault();

            return arquivoXmlDaNotaFiscal;
        }

        /// <summary>
        /// No ordering is applied, so Notas follows the database's row order. Ids with no invoice
        /// are simply missing, and an empty id list gives an empty Notas list.
        /// </summary>
        public ArquivosXmlDeNotasFiscaisDeSaidaDTO ListArquivosXml(IEnumerable<int> idsNotas)
        {
            var query = from nota in Db.GetTable<NotaFiscalDeSaidaEntity>()
                        where idsNotas.Contains(nota.Id)
                        select new ArquivosXmlDeNotasFiscaisDeSaidaDTO.Nota { ArquivoXml = nota.ArquivoXml, ChaveDeAcesso = nota.ChaveDeAcesso, IdNota = nota.Id };

            return new ArquivosXmlDeNotasFiscaisDeSaidaDTO { Notas = query.ToList() };
        }

        /// <summary>
        /// Takes the maximum NumeroNotaFiscal among notes of one state registration (inscrição
        /// estadual) and converts it with ToInt.
        /// </summary>
        public int ConsultaUltimoNumeroNF(int idInscricaoEstadual)
        {
            var query = from n in Db.GetTable<NotaFiscalDeSaidaEntity>()
                        where n.IdInscricaoEstadual == idInscricaoEstadual
                        select n.NumeroNotaFiscal;

            int ultimaNota;

            // Any exception raised by the Max query or by ToInt is swallowed, and 0 is returned in
            // its place.
            try
            {
                ultimaNota = (query.Max()).ToInt();
            }
            catch (Exception)
            {
                ultimaNota = 0;
            }

            return ultimaNota;
        }

        /// <summary>
        /// Finds the revenue account (IdContaDeReceita) most recently used with this CFOP on any
        /// invoice item. It returns null when no item with that CFOP has an account.
        /// </summary>
        public int? ConsultaUltimaClassificacaoContabilDoCfop(int idCfop)
        {
            // The join supplies each item's invoice emission date. Items without an account are
            // filtered out before grouping, which is why grupo.Key.Value below cannot hit a null
            // key.
            var ultimaClassificacaoContabil = (from item in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>()
                                               join nota in Db.GetTable<NotaFiscalDeSaidaEntity>() on item.IdNota equals nota.Id
                                               where item.CfopSaida == idCfop && item.IdContaDeReceita != null

                                               group new { item.IdContaDeReceita, nota.DataDeEmissao } by item.IdContaDeReceita into grupo

                                               select new
                                               {
                                                   // Per account, keeps the latest emission day, using
                                                   // the date part only. For example, account 7 last
                                                   // used on day 12 and account 9 on day 15 gives 9.
                                                   // Two accounts last used on the same day tie, and
                                                   // the descending sort does not decide between them.
                                                   IdContaDeReceita = grupo.Key.Value,
                                                   DataDeEmissao = grupo.Max(i => i.DataDeEmissao.Date)
                                               })
                                               .OrderByDescending(item => item.DataDeEmissao)
                                               .Select(item => (int?)item.IdContaDeReceita).FirstOrDefault();

            return ultimaClassificacaoContabil;
        }
    }
}
