using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class CustosDeAnimalReader
    {
        internal const string OrigemDoCentroDeCusto = "Local de pecuária";
        internal const string OrigemDoConsumoDeRacoes = "Consumo de rações da pecuária";

        /// <summary>A vaccine or medicine given to an animal in a weighing/vaccination, valued at its quantity times the item's
        /// average cost in the weighing's storage place (every place when it names none) on the weighing's date.</summary>
        internal class AplicacaoDeInsumo
        {
            public int IdAnimal { get; set; }
            public DateTime Data { get; set; }
            public string NomeDoInsumo { get; set; }
            public string NomeDoLocal { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>The cost centre of each place of the herd (the centre whose origin is the place).</summary>
        internal static Dictionary<int, int> centrosDosLocais(AppDataContext db) =>
            db.GetTable<CentroDeCusto>().Where(c => c.Origem == OrigemDoCentroDeCusto).Select(c => new { c.IdOrigem, c.Id }).ToList()
              .GroupBy(c => c.IdOrigem).ToDictionary(g => g.Key, g => g.Min(c => c.Id));

        internal static List<AplicacaoDeInsumo> recuperaAplicacoes(AppDataContext db, List<int> idsAnimais)
        {
            var aplicacoes = (from sub in db.GetTable<SubItemDePesagemVacinacaoEntity>()
                              join item in db.GetTable<ItemDePesagemVacinacaoEntity>() on sub.IdItemDePesagemVacinacao equals item.Id
                              join insumo in db.GetTable<InsumoDePesagemVacinacaoEntity>() on sub.IdInsumoDePesagemVacinacao equals insumo.Id
                              join pesagem in db.GetTable<PesagemVacinacaoEntity>() on item.IdPesagemVacinacao equals pesagem.Id
                              join produto in db.GetTable<ItemDeEstoqueEntity>() on insumo.IdItemDeEstoque equals produto.Id
                              join local in db.GetTable<LocalDePecuariaEntity>() on pesagem.IdLocalDePecuaria equals local.Id
                              where idsAnimais.Contains(item.IdAnimal)
                              select new { item.IdAnimal, pesagem.DataRealizacao, pesagem.IdLocalDeArmazenagem, insumo.IdItemDeEstoque, produto.Nome, NomeDoLocal = local.Nome, sub.Quantidade }).ToList();
            if (!aplicacoes.Any()) return new List<AplicacaoDeInsumo>();

            var idsItens = aplicacoes.Select(a => a.IdItemDeEstoque).Distinct().ToList();
            var ultimaData = aplicacoes.Max(a => a.DataRealizacao).Date;
            var estoque = db.GetTable<MovimentoDeEstoque>().Where(m => idsItens.Contains(m.IdItem) && m.DataReferencia <= ultimaData)
                .Select(m => new { m.IdItem, m.IdLocal, Data = m.DataReferencia.Value, Sinal = m.Natureza == "ENTRADA" ? 1 : -1, m.Quantidade, m.Valor }).ToList()
                .ToLookup(m => m.IdItem);

            decimal custoMedio(int idItem, int? idLocal, DateTime data)
            {
                var saldo = estoque[idItem].Where(m => (idLocal == null || m.IdLocal == idLocal) && m.Data <= data.Date).ToList();
                var quantidade = saldo.Sum(m => m.Sinal * m.Quantidade);
                return quantidade == 0 ? 0 : saldo.Sum(m => m.Sinal * m.Valor) / quantidade;
            }

            return aplicacoes.Select(a => new AplicacaoDeInsumo
            {
                IdAnimal = a.IdAnimal, Data = a.DataRealizacao, NomeDoInsumo = a.Nome, NomeDoLocal = a.NomeDoLocal,
                Valor = decimal.Round(a.Quantidade * custoMedio(a.IdItemDeEstoque, a.IdLocalDeArmazenagem, a.DataRealizacao), 2)
            }).ToList();
        }

        /// <summary>The cost of each feed consumption sheet of the herd's places per head: the value of the stock the sheet took
        /// out divided by the heads it fed, dated on the sheet and given to the place's cost centre.</summary>
        internal static List<(int IdCentroDeCusto, DateTime Data, decimal Valor)> recuperaCustosPorCabeca(AppDataContext db)
        {
            var centros = centrosDosLocais(db);
            var consumos = (from c in db.GetTable<ConsumoDeRacoesDaPecuariaEntity>()
                            join m in db.GetTable<MovimentoDeEstoque>() on new { Origem = OrigemDoConsumoDeRacoes, IdOrigem = c.Id } equals new { m.Origem, m.IdOrigem }
                            select new
                            {
                                c.Id, c.IdLocalDePecuaria, c.DataDeReferencia, m.Valor,
                                Cabecas = c.NumeroDeBezerros + c.NumeroDeBezerras + c.NumeroDeNovilhos + c.NumeroDeNovilhas + c.NumeroDeBois + c.NumeroDeVacas + c.NumeroDeTouros
                            }).ToList();
            return consumos.Where(c => c.Cabecas > 0 && centros.ContainsKey(c.IdLocalDePecuaria))
                .GroupBy(c => new { c.Id, c.IdLocalDePecuaria, c.DataDeReferencia, c.Cabecas })
                .Select(g => (centros[g.Key.IdLocalDePecuaria], g.Key.DataDeReferencia, decimal.Round(g.Sum(c => c.Valor) / g.Key.Cabecas, 2)))
                .ToList();
        }

        /// <summary>How many animals the herd held over each span of years: one per animal, from the year of its first movement
        /// to the year it left the herd (its last movement being an exit) or to this year while it stays.</summary>
        internal static List<(int AnoInicial, int AnoFinal, int NumeroDeAnimais)> contaAnimaisPorAnos(AppDataContext db)
        {
            var movimentos = (from ma in db.GetTable<MovimentoDeAnimalEntity>()
                              join m in db.GetTable<MovimentoDeRebanhoEntity>() on ma.IdMovimento equals m.Id
                              select new { ma.IdAnimal, m.Id, m.Data, m.IdTipoDeMovimento }).ToList();
            return movimentos.GroupBy(m => m.IdAnimal)
                .Select(g =>
                {
                    var ultimo = g.OrderBy(m => m.Data).ThenBy(m => m.Id).Last();
                    var saiu = TipoDeMovimentoDeRebanhoVO.Tipo(ultimo.IdTipoDeMovimento).Natureza == TipoDeMovimentoDeRebanhoVO.Saida;
                    return new { AnoInicial = g.Min(m => m.Data).Year, AnoFinal = saiu ? ultimo.Data.Year : DateTime.Today.Year };
                })
                .GroupBy(a => a).Select(g => (g.Key.AnoInicial, g.Key.AnoFinal, g.Count())).ToList();
        }

        /// <summary>The animal's movements: date, place and its cost centre, kind, value, freight and commission.</summary>
        private IEnumerable<Movimento> recuperaMovimentos(int idAnimal)
        {
            var centros = centrosDosLocais(Db);
            return (from ma in Db.GetTable<MovimentoDeAnimalEntity>()
                    join m in Db.GetTable<MovimentoDeRebanhoEntity>() on ma.IdMovimento equals m.Id
                    join local in Db.GetTable<LocalDePecuariaEntity>() on m.IdLocal equals local.Id
                    where ma.IdAnimal == idAnimal
                    orderby m.Data, m.Id
                    select new { m.Data, m.IdLocal, NomeDoLocal = local.Nome, ma.Valor, ma.ValorFrete, ma.ValorComissao, m.IdTipoDeMovimento }).ToList()
                .Select(m => new Movimento
                {
                    Data = m.Data, NomeDoLocal = m.NomeDoLocal, Valor = m.Valor, ValorFrete = m.ValorFrete, ValorComissao = m.ValorComissao,
                    IdTipoDeMovimento = m.IdTipoDeMovimento, IdCentroDeCusto = centros.TryGetValue(m.IdLocal, out var idCentro) ? idCentro : 0
                });
        }

        /// <summary>The vaccines and medicines the animal was given, one line each.</summary>
        private IEnumerable<CustosDeAnimalDTO.Item> recuperaCustosVacinasEMedicamentos(int idAnimal) =>
            recuperaAplicacoes(Db, new List<int> { idAnimal }).Select(a => new CustosDeAnimalDTO.Item
            {
                Data = a.Data, Historico = a.NomeDoInsumo.ToUpper(), IdTipoDeMovimento = TipoDeMovimentoDeRebanhoVO.PesagemDeAnimais.Id, NomeDoLocal = a.NomeDoLocal, Valor = a.Valor
            });

        private IEnumerable<CustoRacoes> recuperaCustosRacoes() =>
            recuperaCustosPorCabeca(Db).Select(c => new CustoRacoes { IdCentroDeCusto = c.IdCentroDeCusto, Data = c.Data, Valor = c.Valor });

        private IEnumerable<ContagemDeAnimais> recuperaContagemDeAnimais() =>
            contaAnimaisPorAnos(Db).Select(c => new ContagemDeAnimais { AnoInicial = c.AnoInicial, AnoFinal = c.AnoFinal, NumeroDeAnimais = c.NumeroDeAnimais });
    }
}
