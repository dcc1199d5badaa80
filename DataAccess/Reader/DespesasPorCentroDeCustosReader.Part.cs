/*
 * Builds a deferred query of one cost centre's realised postings from a given start date through
 * the filter's final date. Each posting carries its account and that account's parent, and its
 * value is signed so debits add and credits subtract. The query runs only when the caller
 * enumerates it.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class DespesasPorCentroDeCustosReader
    {
        /// <summary>The cost centre's actual (not forecast) accounting items from the first month to the filter's final date, each with its
        /// account and the account's parent; debits count up, credits down.</summary>
        private IQueryable<Item> recuperaItens(DateTime dataInicial)
        {
            var idCentro = filtro.IdCentroDeCusto;
            // The end is the day after DataFinal with a strict less-than, so postings at any time
            // on the final day count. For example, DataFinal 31/03 14:00 becomes 01/04 00:00.
            var fim = filtro.DataFinal.Date.AddDays(1);
            // The join to the parent is an inner join, so postings on an account with no
            // IdContaMae are dropped.
            return from partida in Db.GetTable<PartidaContabil>()
                   join conta in Db.GetTable<ContaContabilEntity>() on partida.IdContaContabil equals conta.Id
                   join mae in Db.GetTable<ContaContabilEntity>() on conta.IdContaMae equals (int?)mae.Id
                   where partida.IdCentroDeCusto == idCentro && !partida.IsPrevisao
                         && partida.DataReferencia >= dataInicial && partida.DataReferencia < fim
                   select new Item
                   {
                       // A DEBITO posting keeps its value and any other nature is negated. For
                       // example, a 100 debit and a 30 credit sum to 70.
                       IdContaMae = mae.Id,
                       NomeDaContaMae = mae.Nome,
                       ClassificacaoDaContaMae = mae.Classificacao,
                       CodigoReduzidoDaContaMae = mae.CodigoReduzido,
                       IdConta = conta.Id,
                       Classificacao = conta.Classificacao,
                       NomeDaConta = conta.Nome,
                       CodigoReduzido = conta.CodigoReduzido,
                       Ano = partida.DataReferencia.Year,
                       Mes = partida.DataReferencia.Month,
                       Valor = partida.Natureza == "DEBITO" ? partida.Valor : -partida.Valor
                   };
        }
    }
}
