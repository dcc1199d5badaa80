/*
 * Builds a stock card for one item at one storage location. The card has a header naming the
 * location, with section and shelf when a stock address exists, and the item with its unit. Its
 * rows are an opening row taken from the balance before the start date, one row per stock movement
 * in the filtered period, and a closing TOTAL row. After CalculaSaldos runs on the DTO, the TOTAL
 * row is rebuilt from the movement rows. For locations that store fuel, matching fuel supply
 * records can also be attached to movement rows.
 */
using DataAccess.Context;
using DataAccess.DAO;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.dto;
using Domain.entity;
using Domain.Estoques;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
   public class FichasDeEstoqueReader : BasicReader
   {
      /// <summary>
      /// One repository per reader instance, used for the location and item lookups and given to
      /// loaded entities that lack one.
      /// </summary>
      readonly IRepositorio repositorio = new Repositorio();

      public FichaDeEstoqueDTO ConsultaFicha(DateTime? dataInicial, DateTime? dataFinal, int idLocalDeArmazenagem, int idItemDeEstoque, string numeroDoLote, bool anexarMovimentos)
      {
         var ficha = new FichaDeEstoqueDTO()
         {
            Periodo = new FichaDeEstoqueDTO.PeriodoClass() { DataInicial = dataInicial, DataFinal = dataFinal },
            NumeroDoLote = numeroDoLote,
            Detalhes = new List<FichaDeEstoqueDTO.Detalhe>()
         };

         #region Consulta Local de Estoque
         var local = repositorio.LocaisDeArmazenagem.ConsultaLocal(idLocalDeArmazenagem);
         // The address is optional and only changes the displayed name; a missing location is the
         // only error here.
         var endereco = new EnderecoDeEstoqueDAO().Consulta(idItemDeEstoque, idLocalDeArmazenagem);

         if (local == null)
            throw new Exception("Local não encontrado!");

         // Keeps any repository the entity already has and fills in this reader's repository only
         // when it is null.
         local.Repositorio = local.Repositorio ?? this.repositorio;
         ficha.LocalDeArmazenagem = new FichaDeEstoqueDTO.LocalDeArmazenagemClass()
         {
            Id = local.Id,
            Nome = local.Nome + (endereco == null ? string.Empty : " - " + endereco.Secao + " - " + endereco.Prateleira)
         };
         #endregion Consulta Local de Estoque

         #region Consulta Item de Estoque
         var item = repositorio.ItensDeEstoque.Consulta(idItemDeEstoque);

         if (item == null)
            throw new Exception("Item não encontrado!");

         item.Repositorio = item.Repositorio ?? this.repositorio;
         ficha.ItemDeEstoque = new FichaDeEstoqueDTO.ItemDeEstoqueClass()
         {
            Id = item.Id,
            Nome = item.Nome + " (" + item.Unidade.Abreviatura + ")",
            AbreviaturaDaUnidade = item.Unidade.Abreviatura
         };
         #endregion Consulta Item de Estoque

         #region Consulta Saldo Anterior em relação à Data Inicial

         // With no start date no balance is queried, so the opening row carries zero quantity,
         // value and average cost.
         var saldoAnterior = dataInicial == null ? null : new SaldoDeEstoqueRepository().ConsultaSaldoAnteriorDTO(idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote, (DateTime)dataInicial);
         var pSaldoAnterior = new FichaDeEstoqueDTO.Detalhe()
         {
            IsSaldoInicial = true,
            Historico = "SALDO INICIAL",
            QuantidadeSaldo = saldoAnterior?.Quantidade ?? 0,
            ValorSaldo = saldoAnterior?.Valor ?? 0,
            CustoMedio = saldoAnterior?.CustoMedio ?? 0
         };

         ficha.Detalhes.Add(pSaldoAnterior);
         #endregion Consulta Saldo Anterior em relação à Data Inicial

         #region Movimentos do Período
         // A null or empty lot number matches every lot; otherwise the lot must be exactly equal.
         // Null date bounds leave that side open, and both bounds are inclusive.
         var movimentos = from m in Db.GetTable<MovimentoDeEstoque>()
                          where m.IdLocal == idLocalDeArmazenagem
                             && m.IdItem == idItemDeEstoque
                             && (numeroDoLote == null || numeroDoLote.Length == 0 || string.Equals(m.NumeroDoLote, numeroDoLote))
                             && (dataInicial == null || m.DataReferencia >= dataInicial)
                             && (dataFinal == null || m.DataReferencia <= dataFinal)
                          orderby m.DataReferencia, m.Natureza, m.Id
                          select m;

         // The query runs here, yielding rows by date, then by Natureza text, then by Id.
         foreach (var m in movimentos)
         {
            ficha.Detalhes.Add(new FichaDeEstoqueDTO.Detalhe()
            {
               Historico = m.Historico,
               Movimento = m,
               QuantidadeEntrada = m.Natureza == "ENTRADA" ? m.Quantidade : 0,
               QuantidadeSaida = m.Natureza == "ENTRADA" ? 0 : m.Quantidade,
               ValorEntrada = m.Natureza == "ENTRADA" ? m.Valor : 0
            });
         }
         #endregion Movimentos do Período

         #region Saldo Final
         var pSaldoFinal = new FichaDeEstoqueDTO.Detalhe()
         {
            IsSaldoFinal = true,
            Historico = "TOTAL",
            QuantidadeEntrada = 0,
            QuantidadeSaida = 0,
            QuantidadeSaldo = 0,
            ValorEntrada = 0,
            ValorSaida = 0,
            ValorSaldo = 0,
         };

         ficha.Detalhes.Add(pSaldoFinal);
         #endregion Saldo Final

         // Must run after all three kinds of row are in the list, because the TOTAL row is then
         // overwritten below.
         ficha.CalculaSaldos();

         // First and last rows are the opening row and the TOTAL row, in the order they were added
         // above.
         var pSaldoInicial = ficha.Detalhes.First();
         var pSaldoFinalCorrigido = ficha.Detalhes.Last();

         foreach (var p in ficha.Detalhes)
         {
            if (p.IsSaldoInicial || p.IsSaldoFinal)
               continue;

            // Nulls count as zero, so rows with missing amounts do not break the totals.
            pSaldoFinalCorrigido.QuantidadeEntrada += p.QuantidadeEntrada ?? 0;
            pSaldoFinalCorrigido.QuantidadeSaida += p.QuantidadeSaida ?? 0;

            pSaldoFinalCorrigido.ValorEntrada += p.ValorEntrada ?? 0;
            pSaldoFinalCorrigido.ValorSaida += p.ValorSaida ?? 0;
         }

         // Example: opening 10 units worth 100, entries 5 worth 60, exits 3 worth 30 give 12 units
         // worth 130.
         pSaldoFinalCorrigido.QuantidadeSaldo = pSaldoInicial.QuantidadeSaldo + pSaldoFinalCorrigido.QuantidadeEntrada - pSaldoFinalCorrigido.QuantidadeSaida;
         pSaldoFinalCorrigido.ValorSaldo = pSaldoInicial.ValorSaldo + pSaldoFinalCorrigido.ValorEntrada - pSaldoFinalCorrigido.ValorSaida;
         // Continuing that example, the average cost is 130 / 12 ≈ 10.83; a zero closing quantity
         // gives 0 instead of dividing by zero.
         pSaldoFinalCorrigido.CustoMedio = pSaldoFinalCorrigido.QuantidadeSaldo == 0 ? 0 : (pSaldoFinalCorrigido.ValorSaldo / pSaldoFinalCorrigido.QuantidadeSaldo);

         if (local.ArmazenaCombustivel && anexarMovimentos)
         {
            // ToDictionary throws if two supply records share an Id.
            var abastecimentos = new AbastecimentoDeCombustivelReader()
                .ListaAbastecimentos(ficha.LocalDeArmazenagem.Id, ficha.Periodo.DataInicial, ficha.Periodo.DataFinal)
                .ToDictionary(a => a.Id);

            foreach (var p in ficha.Detalhes)
            {
               // Only movement rows whose origin is a fuel supply are matched, through IdOrigem.
               if (p.IsSaldoInicial || p.IsSaldoFinal || p.Movimento.Origem != "AbastecimentoDeCombustivel")
                  continue;

               // A movement whose supply record is not in the listed period keeps Abastecimento
               // unset.
               if (!abastecimentos.ContainsKey(p.Movimento.IdOrigem))
                  continue;

               p.Abastecimento = abastecimentos[p.Movimento.IdOrigem];
            }
         }

         return ficha;
      }
   }
}
