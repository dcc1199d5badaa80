/*
 * Reads grain receipt slips ("romaneios") for the data layer. ConsultaRomaneio loads one slip
 * together with its destination discounts and, when there is a freight accounting entry, the debit
 * account and cost centre from that entry. ConsultaIds links incoming RomaneioAgrariaDTO records
 * to stored slips. It first matches on the slip number and then on the producer's invoice number,
 * and in both cases it accepts a stored slip only when its net weight equals the incoming record's
 * gross weight. Matches are written into each DTO's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public partial class RomaneioDeEntradaReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Joins each discount to its classification variable to get the variable's name, ordered
        /// by IdVariavel. The result stays an IQueryable, so callers can still filter it before it
        /// runs.
        /// </summary>
        public IQueryable<RomaneioDeEntradaDTO.Desconto> QueryDescontos
        {
            get
            {
                return from desconto in Db.GetTable<DescontoEmRomaneio>()
                    join variavel in Db.GetTable<VariavelDeClassificacaoDeGraosEntity>() on desconto.IdVariavel equals
                        variavel.Id
                    orderby desconto.IdVariavel
                    select new RomaneioDeEntradaDTO.Desconto
                    {
                        Id = desconto.Id,
                        IdRomaneio = desconto.IdRomaneio,
                        IdVariavel = desconto.IdVariavel,
                        IsDescontoFixado = desconto.IsDescontoFixado,
                        NomeDoParametro = variavel.Nome,
                        PercentagemDesconto = desconto.PercentagemDesconto,
                        PercentagemObservada = desconto.PercentagemObservada,
                        PesoBase = desconto.PesoBase,
                        PesoDesconto = desconto.PesoDesconto,
                        Tipo = desconto.Tipo
                    };
            }
        }

        /// <summary>
        /// Returns null when no slip has the given Id.
        /// </summary>
        public RomaneioDeEntradaDTO ConsultaRomaneio(int idRomaneio)
        {
            var romaneio = QueryRomaneios.FirstOrDefault(r => r.Id == idRomaneio);

            if (romaneio == null)
                return null;

            // Only discounts whose Tipo is "DESTINO" are attached; discounts of any other type are
            // left out.
            romaneio.Descontos = QueryDescontos
                .Where(d => d.IdRomaneio == idRomaneio && d.Tipo == "DESTINO")
                .ToList();

            // The freight data is optional. With no "FreteDeGraos" entry, or no debit line in that
            // entry, the slip is returned without the freight account and cost centre fields set.
            var lancamentoFrete = new LancamentoContabilReader().Consulta("FreteDeGraos", romaneio.Id);
            if (lancamentoFrete == null)
                return romaneio;
            var debito = lancamentoFrete.Partidas.FirstOrDefault(p => p.ValorDebito != null);
            if (debito == null)
                return romaneio;
            romaneio.IdContaDebitoFrete = debito.IdContaContabil;
            romaneio.DescricaoDaContaDebitoFrete = debito.NomeDaContaContabil;
            romaneio.IdCentroDeCustoFrete = debito.IdCentroDeCustos;
            romaneio.NomeDoCentroDeCustoFrete = debito.NomeDaUnidadeOuCentro;
            return romaneio;
        }

        /// <summary>
        /// Mutates the given DTOs in place and enumerates them several times, so the sequence must
        /// yield the same objects on every pass. Numbers of zero or less are left out of the query
        /// filter.
        /// </summary>
        public void ConsultaIds(IEnumerable<RomaneioAgrariaDTO> romaneios)
        {
            var numerosDosRomaneios = romaneios.Where(r => r.NumeroDoRomaneio > 0).Select(r => r.NumeroDoRomaneio)
                .ToList();
            var numerosDasNotasFiscais = romaneios.Where(r => r.NumeroDaNotaFiscalDoProdutor > 0)
                .Select(r => r.NumeroDaNotaFiscalDoProdutor.ToString()).ToList();
            var query = QueryRomaneios.Where(romaneio =>
                romaneio.NumeroRomaneioOrigem != null && numerosDosRomaneios.Contains(romaneio.NumeroRomaneioOrigem.Value) ||
                romaneio.NumeroNotaFiscalOrigem != null && numerosDasNotasFiscais.Contains(romaneio.NumeroNotaFiscalOrigem));

            var resultados = query.Select(r => new
            {
                r.Id,
                r.NumeroRomaneioOrigem,
                r.NumeroNotaFiscalOrigem,
                r.PesoLiquido
            }).ToList();
            // First pass, by slip number. For example, an incoming slip 123 with PesoBruto 30000,
            // matched against stored rows for 123 with PesoLiquido 29000 and 30000, takes the Id
            // of the 30000 row. A record with no row of equal weight is left unchanged.
            var linhasPorRomaneio = resultados.ToLookup(r => r.NumeroRomaneioOrigem);
            foreach (var romaneio in romaneios)
            {
                if (!linhasPorRomaneio.Contains(romaneio.NumeroDoRomaneio))
                    continue;
                if (linhasPorRomaneio[romaneio.NumeroDoRomaneio].All(r => r.PesoLiquido != romaneio.PesoBruto))
                    continue;
                romaneio.Id = linhasPorRomaneio[romaneio.NumeroDoRomaneio].First(r => r.PesoLiquido == romaneio.PesoBruto).Id;
            }

            // Second pass, by producer invoice number compared as text. Records that already have
            // a positive Id, whether from the first pass or from before the call, are skipped.
            var linhasPorNota = resultados.ToLookup(r => r.NumeroNotaFiscalOrigem);
            foreach (var romaneio in romaneios)
            {
                if (romaneio.Id > 0)
                    continue;
                var chave = romaneio.NumeroDaNotaFiscalDoProdutor.ToString();
                if (!linhasPorNota.Contains(chave))
                    continue;
                if (linhasPorNota[chave].All(r => r.PesoLiquido != romaneio.PesoBruto))
                    continue;
                romaneio.Id = linhasPorNota[chave].First(r => r.PesoLiquido == romaneio.PesoBruto).Id;
            }
        }
    }
}
