using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class CustosComRacoesReader
    {
        /// <summary>What each farm whose storage place the user may see consumed in the period, item by item (the feeds and the
        /// corn): the quantity and value of the stock its feed consumptions took out of the farm's place.</summary>
        private List<CustoComRacaoDTO> recuperaCustosDiretos(int idUsuario, DateTime dataInicial, DateTime dataFinal)
        {
            var idsLocais = Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>().Where(p => p.IdUsuario == idUsuario).Select(p => p.IdLocalDeArmazenagem);
            return (from m in Db.GetTable<MovimentoDeEstoque>()
                    join granja in Db.GetTable<Granja>() on m.IdLocal equals granja.IdLocalDeArmazenagem
                    join item in Db.GetTable<ItemDeEstoqueEntity>() on m.IdItem equals item.Id
                    where m.Origem == "ConsumoDeRacao" && m.Natureza == "SAIDA" && m.DataReferencia >= dataInicial && m.DataReferencia <= dataFinal
                          && idsLocais.Contains(m.IdLocal)
                    group m by new { IdGranja = granja.Id, NomeDaGranja = granja.Nome, m.IdItem, item.Nome } into g
                    select new CustoComRacaoDTO
                    {
                        IdGranja = g.Key.IdGranja, NomeDaGranja = g.Key.NomeDaGranja, IdItemDeEstoque = g.Key.IdItem, NomeDoItemDeEstoque = g.Key.Nome,
                        ConsumoDeProduto = g.Sum(m => m.Quantidade), CustoDoProduto = g.Sum(m => m.Valor)
                    }).ToList().OrderBy(c => c.NomeDaGranja).ThenBy(c => c.NomeDoItemDeEstoque).ToList();
        }

        /// <summary>The feed factory's costs in the period: debits less credits of the cost accounts (DRE group CUSTOS) booked to
        /// the factory's business unit, leaving out the account that apportions those costs to the feeds.</summary>
        private decimal recuperaCustosIndiretos(DateTime dataInicial, DateTime dataFinal)
        {
            var idUnidade = IdUnidadeDeNegocioFabrica;
            var idContaRateio = IdContaRateio;
            return (from p in Db.GetTable<PartidaContabil>()
                    join conta in Db.GetTable<ContaContabilEntity>() on p.IdContaContabil equals conta.Id
                    where p.IdUnidadeDeNegocio == idUnidade && !p.IsPrevisao && p.IdContaContabil != idContaRateio && conta.GrupoDoDRE == "CUSTOS"
                          && p.DataReferencia >= dataInicial && p.DataReferencia <= dataFinal
                    select p.Natureza == "DEBITO" ? p.Valor : -p.Valor).Sum(v => (decimal?)v) ?? 0;
        }
    }
}
