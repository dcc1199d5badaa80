/*
 * Builds the harvest-progress tree for one agricultural year and crop season. Plots are sorted and
 * turned into a five-level tree of culture, business unit, farm, variety and plot (talhão), each
 * node keyed by the path of ids above it. Only plot leaves carry measured values; a recursive pass
 * then sums areas and production upward, recomputes ratios from those sums, and derives an average
 * date from the children's dates.
 */
using DataAccess.DAO;
using DataTransfer.DTO;
using Domain.entity;
using Infra.helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DataAccess.Reader
{
    public class RelatorioDeEvolucaoDeColheitaReader
    {
        public EvolucaoDeColheitaDTO MontaRelatorio(int idAnoAgricola, string safra)
        {
            // The sort fixes the order in which nodes are inserted into each level's dictionary.
            List<Lavoura> lavouras = new LavouraDAO().Lista(idAnoAgricola, safra)
                .OrderBy(lavoura => lavoura.NomeDaCultura)
                .ThenBy(lavoura   => lavoura.NomeDaUnidadeDeNegocio)
                .ThenBy(lavoura   => lavoura.NomeDaFazenda)
                .ThenBy(lavoura   => lavoura.NomeDaVariedade)
                .ToList();
            // Aggregation must run after the tree is complete, because inner nodes are filled only
            // by summing their leaves.
            EvolucaoDeColheitaDTO evolucao = montaArvore(lavouras);
            calculaAgregacoes(evolucao);
            return evolucao;
        }
        private EvolucaoDeColheitaDTO montaArvore(List<Lavoura> lavouras)
        {
            EvolucaoDeColheitaDTO evolucao = new EvolucaoDeColheitaDTO();
            evolucao.Evolucoes = new Dictionary<string, EvolucaoDeColheitaDTO>();
            foreach (Lavoura lavoura in lavouras)
            {
                // IdVariedade null becomes 0, so plots without a variety share one variety node
                // under their farm.
                EvolucaoDeColheitaDTO safra = obtemNode(evolucao, lavoura.IdCultura, lavoura.NomeDaCultura, 1);
                EvolucaoDeColheitaDTO unidadeDeNegocio = obtemNode(safra, lavoura.IdUnidadeDeNegocio, "UNIDADE "+lavoura.NomeDaUnidadeDeNegocio, 2);
                EvolucaoDeColheitaDTO fazenda = obtemNode(unidadeDeNegocio, lavoura.IdFazenda, lavoura.NomeDaFazenda, 3);
                EvolucaoDeColheitaDTO variedade = obtemNode(fazenda, lavoura.IdVariedade ?? 0, "VARIEDADE "+lavoura.NomeDaVariedade, 4);
                carregaLavoura(variedade, lavoura);
            }
            return evolucao;
        }

        private EvolucaoDeColheitaDTO obtemNode(EvolucaoDeColheitaDTO nodePai, int id, string descricao, int nivel)
        {
            // The root's Chave is never set, so concatenation treats it as empty: culture 7, unit
            // 3, farm 12 give keys "7.", "7.3.", "7.3.12.", so the same farm id under another unit
            // forms its own node; descricao comes from the first plot that creates the node.
            string chave = nodePai.Chave + id + ".";
            if (nodePai.Evolucoes.ContainsKey(chave))
                return nodePai.Evolucoes[chave];
            EvolucaoDeColheitaDTO evolucao = new EvolucaoDeColheitaDTO();
            evolucao.Chave = chave;
            evolucao.Nivel = nivel;
            evolucao.Descricao = descricao;
            evolucao.IsCollapsed = false;
            evolucao.Evolucoes = new Dictionary<string, EvolucaoDeColheitaDTO>();
            nodePai.Evolucoes.Add(chave, evolucao);
            return evolucao;
        }

        private void carregaLavoura(EvolucaoDeColheitaDTO nodePai, Lavoura lavoura)
        {
            EvolucaoDeColheitaDTO evolucao = new EvolucaoDeColheitaDTO();
            // Area 50 with 40% harvested gives AreaColhida 20.00, and Producao 1200 then gives
            // ProdutividadeEfetiva 60.00.
            evolucao.AreaColhida = Math.Round(lavoura.Area * lavoura.PercentagemColhida/100,2);
            evolucao.AreaPlantada = lavoura.Area;
            evolucao.Nivel = 5;
            evolucao.Descricao = "TALHÃO "+lavoura.NomeDoTalhao;
            evolucao.PercentagemColhida = lavoura.PercentagemColhida;
            evolucao.ProdutividadeEfetiva = evolucao.AreaColhida==0 ? 0 : Math.Round((decimal)lavoura.Producao / evolucao.AreaColhida,2);
            evolucao.ProdutividadeEstimada = lavoura.Produtividade;
            evolucao.ProducaoEstimada = Math.Round(evolucao.AreaPlantada * evolucao.ProdutividadeEstimada, 2);
            evolucao.ProducaoEfetiva = (decimal)lavoura.Producao;
            evolucao.DataMedia = lavoura.DataMedia;
            // Leaves get no Evolucoes dictionary, which is what stops the aggregation recursion; a
            // repeated plot Id under one variety node makes Add throw.
            string chave = nodePai.Chave +"."+ lavoura.Id;
            nodePai.Evolucoes.Add(chave, evolucao);
        }

        private void calculaAgregacoes(EvolucaoDeColheitaDTO evolucao)
        {
            if (evolucao.Evolucoes == null)
                return;

            List<DateTime?> datas = new List<DateTime?>();
            
            foreach(EvolucaoDeColheitaDTO dto in evolucao.Evolucoes.Values)
            {
                // Post-order: each child is totalled before its values are added to this node.
                calculaAgregacoes(dto);
                evolucao.AreaPlantada += dto.AreaPlantada;
                evolucao.AreaColhida += dto.AreaColhida;
                evolucao.ProducaoEstimada += dto.ProducaoEstimada;
                evolucao.ProducaoEfetiva += dto.ProducaoEfetiva;
                if (dto.DataMedia.HasValue)
                    datas.Add(dto.DataMedia);
            }
            // Ratios come from the summed totals, so children of 50 ha with 20 harvested and 30 ha
            // with 30 harvested give 50 of 80, or 62.5%, not the mean of their percentages.
            evolucao.PercentagemColhida = evolucao.AreaPlantada == 0 ? 0 : Math.Round(evolucao.AreaColhida / evolucao.AreaPlantada * 100,2);
            evolucao.ProdutividadeEstimada = evolucao.AreaPlantada == 0 ? 0 : Math.Round(evolucao.ProducaoEstimada / evolucao.AreaPlantada,2);
            evolucao.ProdutividadeEfetiva = evolucao.AreaColhida == 0 ? 0 : Math.Round(evolucao.ProducaoEfetiva / evolucao.AreaColhida,2);
            evolucao.DataMedia = CalculaDataMedia(datas.OrderBy(data => data.Value).ToList());
        }

        private DateTime? CalculaDataMedia(List<DateTime?> datas)
        {
            if (datas == null || datas.Count == 0)
                return null;
            int totalDias = 0;
            // With sorted dates the earliest is first, and the loop adds each later date's
            // whole-day offset from it; dates 1st, 4th and 10th give 3 + 9 = 12, divided by 3 is
            // 4, so the result is the 5th, and a single date returns itself.
            for (int i = 0; i < datas.Count - 1; i++)
            {
                DateTime? data1 = datas.Min(data => data.Value);
                DateTime? data2 = datas[i+1];
                totalDias += data2.Value.Subtract(data1.Value).Days;
            }

            // Integer division truncates, and the divisor counts the earliest date, whose offset
            // is zero.
            int mediaEmDias = totalDias / datas.Count;
            return datas.Min(data => data.Value).AddDays(mediaEmDias);
        }
    }
}
