/*
 * Supplies two inputs to a fuel consumption report. The first is the list of fuel-consuming
 * assets, as a deferred query. The second is the total fuel bought from outside for each asset in
 * a date range, summed in the database and loaded at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RelatorioDeConsumoDeCombustivelReader
    {
        /// <summary>Os bens do imobilizado que consomem combustível, com o consumo ainda zerado.</summary>
        private IQueryable<ConsumoDeCombustivelDTO> QueryItensDoImobilizado()
        {
            // Ordered by Codigo. This projection sets none of the consumption totals, so they must
            // be filled in later.
            return from i in Db.GetTable<ItemDeImobilizadoEntity>()
                   where i.ConsomeCombustivel
                   orderby i.Codigo
                   select new ConsumoDeCombustivelDTO
                   {
                       IdItemDeImobilizado = i.Id, Codigo = i.Codigo, CodigoDeFrota = i.CodigoDeFrota, Descricao = i.Descricao, UnidadeDeTrabalho = i.UnidadeDeTrabalho
                   };
        }

        /// <summary>Abastecimentos feitos fora (postos): itens de notas de fornecedores lançados para um bem, não para o estoque, com a leitura do horímetro/odômetro.</summary>
        private IEnumerable<Acumulado> QueryAbastecimentosExternos(DateTime dataInicial, DateTime dataFinal)
        {
            // Counts only supplier-invoice items that are tied to an asset, have a destination
            // other than the literal "Estoque", carry a positive meter reading, and fall inside
            // the inclusive entry-date range. For each asset, quantities and values are summed,
            // and the lowest and highest readings become the start and end meter: readings of
            // 1200, 1250 and 1310 give 1200 to 1310.
            return Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>()
                .Where(i => i.ItemIdItemDeImobilizado != null && i.ItemDestino != "Estoque" && i.ItemLeituraHorimetro > 0
                            && i.NotaDataDeEntrada >= dataInicial && i.NotaDataDeEntrada <= dataFinal)
                .GroupBy(i => i.ItemIdItemDeImobilizado.Value)
                .Select(g => new Acumulado
                {
                    IdItemDeImobilizado = g.Key,
                    Consumo = g.Sum(i => i.ItemQuantidadeLiquida),
                    ValorTotalConsumo = g.Sum(i => i.ItemValorLiquido),
                    HorimetroOdometroInicial = (int?)g.Min(i => i.ItemLeituraHorimetro),
                    HorimetroOdometroFinal = (int?)g.Max(i => i.ItemLeituraHorimetro)
                }).ToList();
        }
    }
}
