/*
 * Builds a grain-reception dashboard from load records (romaneios) for a date range, a set of
 * stock items and a set of storage locations. ConsultaPainel stores its arguments and the allowed
 * company ids in fields, then runs several grouped queries that read those fields. Each query
 * shown uses the same filter and is materialised with ToList, so the field values at that moment
 * are what reach the database. Every board row gets the same four measures: a label, the load
 * count, the average minutes between loads and the summed net weight.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class PainelDaRecepcaoDeGraosReader : BasicReader
    {
        /// <summary>
        /// Created per reader instance; it is only used here to fetch the allowed company ids.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Replaced on every ConsultaPainel call, so a returned panel is not refilled by a later
        /// call on the same reader.
        /// </summary>
        private PainelDaRecepcaoDeGraosDTO painel = new PainelDaRecepcaoDeGraosDTO();
        /// <summary>
        /// The fields below are the query parameters shared by the query methods; they hold
        /// whatever the latest ConsultaPainel call stored.
        /// </summary>
        private List<int> idsEmpresas;
        private DateTime dataInicial;
        private DateTime dataFinal;
        private IEnumerable<int> idsItensDeEstoque;
        private IEnumerable<int> idsLocaisDeArmazenagem;

        /// <summary>
        /// Not safe to call concurrently on one instance, because the queries read instance fields
        /// that each call overwrites.
        /// </summary>
        public PainelDaRecepcaoDeGraosDTO ConsultaPainel
        (
            DateTime dataInicial, DateTime dataFinal, IEnumerable<int> idsItensDeEstoque, IEnumerable<int> idsLocaisDeArmazenagem
        )
        {
            painel = new PainelDaRecepcaoDeGraosDTO();

            // These assignments must come before any query is built and listed, since the query
            // methods take their filters from these fields rather than from parameters.
            this.dataInicial = dataInicial;
            this.dataFinal = dataFinal;
            this.idsItensDeEstoque = idsItensDeEstoque;
            this.idsLocaisDeArmazenagem = idsLocaisDeArmazenagem;

            // Restricts every board to loads whose producer is in this list; an empty list yields
            // empty boards.
            idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // ToList runs each deferred query right away, one database round trip per board, in
            // this order.
            painel.QuadroPorData = new PainelDaRecepcaoDeGraosDTO.Quadro() { Itens = recuperaRecepcaoPorData().ToList() };
            painel.QuadroPorProdutor = new PainelDaRecepcaoDeGraosDTO.Quadro() { Itens = recuperaRecepcaoPorProdutor().ToList() };
            painel.QuadroPorFazenda = new PainelDaRecepcaoDeGraosDTO.Quadro() { Itens = recuperaRecepcaoPorFazenda().ToList() };
            painel.QuadroPorTalhao = new PainelDaRecepcaoDeGraosDTO.Quadro() { Itens = recuperaRecepcaoPorTalhao().ToList() };
            painel.QuadroPorVeiculo = new PainelDaRecepcaoDeGraosDTO.Quadro() { Itens = recuperaRecepcaoPorVeiculo().ToList() };
            painel.QuadroPorCadpro = new PainelDaRecepcaoDeGraosDTO.Quadro() { Itens = recuperaRecepcaoPorCadpro().ToList() };

            // Runs only after all six boards are assigned.
            painel.Calcula();

            return painel;
        }

        /// <summary>
        /// Groups loads by calendar day of entry; grouping and ordering on the DateTime key keeps
        /// days chronological even though the label is text.
        /// </summary>
        private IQueryable<PainelDaRecepcaoDeGraosDTO.Item> recuperaRecepcaoPorData()
        {
            // Both date bounds are inclusive and compare only the date part. With dataFinal at
            // 10/03 00:00, a load entering 10/03 17:45 has Date 10/03 and is kept. Loads with no
            // producer, farm or destination, or whose purpose is not ARMAZENAGEM, are dropped.
            var resultado = from romaneio in Db.GetTable<Domain.entity.Romaneio>()
                            where
                               (romaneio.IdProdutor != null && idsEmpresas.Contains(romaneio.IdProdutor.Value)) &&
                               romaneio.DataDaEntrada.Date >= dataInicial && romaneio.DataDaEntrada.Date <= dataFinal &&
                               romaneio.Finalidade == "ARMAZENAGEM" && romaneio.IdFazenda != null && romaneio.IdLocalDestino != null &&
                               idsItensDeEstoque.Contains(romaneio.IdItemDeEstoque) && idsLocaisDeArmazenagem.Contains(romaneio.IdLocalDestino.Value)
                            group romaneio by romaneio.DataDaEntrada.Date into grupo
                            orderby grupo.Key
                            select new PainelDaRecepcaoDeGraosDTO.Item()
                            {
                                Descricao = grupo.Key.ToShortDateString(),
                                NumeroDeCargas = grupo.Count(),
                                IntervaloEntreCargas = grupo.Count() > 1 ? (int)(grupo.Max(r => r.DataDaEntrada) - grupo.Min(r => r.DataDaEntrada)).TotalMinutes / (grupo.Count() - 1) : 0,
                                Peso = grupo.Sum(r => r.PesoLiquidoFinalDestino)
                            };

            return resultado;
        }

        /// <summary>
        /// The inner join drops loads whose producer id has no matching company row.
        /// </summary>
        private IQueryable<PainelDaRecepcaoDeGraosDTO.Item> recuperaRecepcaoPorProdutor()
        {
            var resultado = from romaneio in Db.GetTable<Domain.entity.Romaneio>()
                            join produtor in Db.GetTable<DataAccess.Entity.EmpresaEntity>() on romaneio.IdProdutor equals produtor.Id
                            where
                               (romaneio.IdProdutor != null && idsEmpresas.Contains(romaneio.IdProdutor.Value)) &&
                               romaneio.DataDaEntrada.Date >= dataInicial && romaneio.DataDaEntrada.Date <= dataFinal &&
                               romaneio.Finalidade == "ARMAZENAGEM" && romaneio.IdFazenda != null && romaneio.IdLocalDestino != null &&
                               idsItensDeEstoque.Contains(romaneio.IdItemDeEstoque) && idsLocaisDeArmazenagem.Contains(romaneio.IdLocalDestino.Value)
                            group romaneio by produtor.RazaoSocial into grupo
                            orderby grupo.Key
                            select new PainelDaRecepcaoDeGraosDTO.Item()
                            {
                                Descricao = grupo.Key,
                                NumeroDeCargas = grupo.Count(),
                                IntervaloEntreCargas = grupo.Count() > 1 ? (int)(grupo.Max(r => r.DataDaEntrada) - grupo.Min(r => r.DataDaEntrada)).TotalMinutes / (grupo.Count() - 1) : 0,
                                Peso = grupo.Sum(r => r.PesoLiquidoFinalDestino)
                            };

            return resultado;
        }

        /// <summary>
        /// Same filter as the other boards, joined to the farm of each load.
        /// </summary>
        private IQueryable<PainelDaRecepcaoDeGraosDTO.Item> recuperaRecepcaoPorFazenda()
        {
            var resultado = from romaneio in Db.GetTable<Domain.entity.Romaneio>()
                            join fazenda in Db.GetTable<Domain.entity.Fazenda>() on romaneio.IdFazenda equals fazenda.Id
                            where
                               (romaneio.IdProdutor != null && idsEmpresas.Contains(romaneio.IdProdutor.Value)) &&
                               romaneio.DataDaEntrada.Date >= dataInicial && romaneio.DataDaEntrada.Date <= dataFinal &&
                               romaneio.Finalidade == "ARMAZENAGEM" && romaneio.IdFazenda != null && romaneio.IdLocalDestino != null &&
                               idsItensDeEstoque.Contains(romaneio.IdItemDeEstoque) && idsLocaisDeArmazenagem.Contains(romaneio.IdLocalDestino.Value)
                            group romaneio by fazenda.Nome into grupo
                            orderby grupo.Key
                            select new PainelDaRecepcaoDeGraosDTO.Item()
                            {
                                Descricao = grupo.Key,
                                NumeroDeCargas = grupo.Count(),
                                IntervaloEntreCargas = grupo.Count() > 1 ? (int)(grupo.Max(r => r.DataDaEntrada) - grupo.Min(r => r.DataDaEntrada)).TotalMinutes / (grupo.Count() - 1) : 0,
                                Peso = grupo.Sum(r => r.PesoLiquidoFinalDestino)
                            };

            return resultado;
        }

        /// <summary>
        /// The filter is built as a separate query and then grouped; it is still a single deferred
        /// query.
        /// </summary>
        private IQueryable<PainelDaRecepcaoDeGraosDTO.Item> recuperaRecepcaoPorVeiculo()
        {
            var query = from romaneio in Db.GetTable<Domain.entity.Romaneio>()
                        where
                           (romaneio.IdProdutor != null && idsEmpresas.Contains(romaneio.IdProdutor.Value)) &&
                           romaneio.DataDaEntrada.Date >= dataInicial && romaneio.DataDaEntrada.Date <= dataFinal &&
                           romaneio.Finalidade == "ARMAZENAGEM" && romaneio.IdFazenda != null && romaneio.IdLocalDestino != null &&
                           idsItensDeEstoque.Contains(romaneio.IdItemDeEstoque) &&
                           idsLocaisDeArmazenagem.Contains(romaneio.IdLocalDestino.Value)
                        select romaneio;

            var resultado = from romaneio in query
                            group romaneio by new { romaneio.PlacaDoVeiculo1, romaneio.NomeDoMotorista } into grupo
                            orderby grupo.Key.PlacaDoVeiculo1, grupo.Key.NomeDoMotorista
                            select new PainelDaRecepcaoDeGraosDTO.Item()
                            {
                                // Label is plate and driver joined by " - ".
                                Descricao = grupo.Key.PlacaDoVeiculo1 + " - " + grupo.Key.NomeDoMotorista,
                                NumeroDeCargas = grupo.Count(),
                                IntervaloEntreCargas = grupo.Count() > 1 ? (int)(grupo.Max(r => r.DataDaEntrada) - grupo.Min(r => r.DataDaEntrada)).TotalMinutes / (grupo.Count() - 1) : 0,
                                Peso = grupo.Sum(r => r.PesoLiquidoFinalDestino)
                            };

            return resultado;
        }

        /// <summary>
        /// Same filter and farm join as recuperaRecepcaoPorFazenda, but grouped on a different farm
        /// column.
        /// </summary>
        private IQueryable<PainelDaRecepcaoDeGraosDTO.Item> recuperaRecepcaoPorCadpro()
        {
            var resultado = from romaneio in Db.GetTable<Domain.entity.Romaneio>()
                            join fazenda in Db.GetTable<Domain.entity.Fazenda>() on romaneio.IdFazenda equals fazenda.Id
                            where
                               (romaneio.IdProdutor != null && idsEmpresas.Contains(romaneio.IdProdutor.Value)) &&
                               romaneio.DataDaEntrada.Date >= dataInicial && romaneio.DataDaEntrada.Date <= dataFinal &&
                               romaneio.Finalidade == "ARMAZENAGEM" && romaneio.IdFazenda != null && romaneio.IdLocalDestino != null &&
                               idsItensDeEstoque.Contains(romaneio.IdItemDeEstoque) && idsLocaisDeArmazenagem.Contains(romaneio.IdLocalDestino.Value)
                            group romaneio by fazenda.InscricaoEstadual into grupo
                            orderby grupo.Key
                            select new PainelDaRecepcaoDeGraosDTO.Item()
                            {
                                Descricao = grupo.Key,
                                NumeroDeCargas = grupo.Count(),
                                IntervaloEntreCargas = grupo.Count() > 1 ? (int)(grupo.Max(r => r.DataDaEntrada) - grupo.Min(r => r.DataDaEntrada)).TotalMinutes / (grupo.Count() - 1) : 0,
                                Peso = grupo.Sum(r => r.PesoLiquidoFinalDestino)
                            };

            return resultado;
        }
    }
}
