/*
 * Sums the net destination weight of romaneio records per balance year for one producer,
 * agricultural year and crop. Each record's balance year comes from its entry date compared with a
 * cutoff month. The cutoff is read from a system parameter, stepped back one month and cached
 * after the first read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public class SumarioDeProducaoPorAnoDeBalancoReader : BasicReader
    {
        readonly Repositorio repositorio = new Repositorio();

        private int? mesDeReferencia;
        public int MesDeReferencia
        {
            get
            {
                if (mesDeReferencia.HasValue)
                    return mesDeReferencia.Value;

                mesDeReferencia = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("MES_INICIAL_DO_ANO_AGRICOLA");
                // A January start (or lower) wraps to December, and any other start month steps
                // back one month.
                mesDeReferencia = mesDeReferencia.Value <= 1 ? 12 : mesDeReferencia - 1;

                return mesDeReferencia.Value;
            }
        }

        public List<SumarioDeProducaoPorAnoDeBalancoDTO> ListaSumarios(int idEmpresa, int idAnoAgricola, int idCultura)
        {
            var romaneios = Db.GetTable<Romaneio>();
            var itensDeEstoque = Db.GetTable<ItemDeEstoqueEntity>();

            var producao = (
                from romaneio in romaneios
                join itemDeEstoque in itensDeEstoque
                on new
                {
                    // The join pairs the record's item with the requested crop, so only items
                    // whose crop equals idCultura match. Items with no crop count as 0, and
                    // records without a lavoura are filtered out below.
                    IdItemDeEstoque = romaneio.IdItemDeEstoque,
                    IdCultura = idCultura
                } equals new
                {
                    IdItemDeEstoque = itemDeEstoque.Id,
                    IdCultura = itemDeEstoque.IdCultura ?? 0
                }
                where
                    romaneio.IdProdutor == idEmpresa &&
                    romaneio.IdAnoAgricola == idAnoAgricola &&
                    romaneio.IdLavoura != null
                group romaneio by (romaneio.DataDaEntrada.Month <= MesDeReferencia ? romaneio.DataDaEntrada.Year : romaneio.DataDaEntrada.Year + 1) into grupo
                orderby grupo.Key
                select new SumarioDeProducaoPorAnoDeBalancoDTO
                {
                    // Entries up to the cutoff month stay in their own year and later ones move to
                    // the next. With a cutoff of 6, a July 2023 entry counts under 2024.
                    AnoDeBalanco = grupo.Key,
                    Quantidade = grupo.Sum(romaneio => romaneio.PesoLiquidoFinalDestino)
                });

            // Runs the query and returns one row per balance year, in ascending order.
            return producao.ToList();
        }
    }
}
