/*
 * Builds a customer/supplier ledger as one DTO that every step mutates in place. Consulta fills
 * the opening balance, loads the entries through carregaItens, computes running balances and, for
 * customers, flips their sign. The order matters: the opening-balance row must hold its value
 * before the running balances are chained from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;
using System.Linq.Expressions;
using DataAccess.Extensions;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Reader
{

	public partial class RazaoDeClienteFornecedorReader : BasicReader
	{
		private readonly IRepositorio repositorio;
		/// <summary>
		/// Created once in the constructor with a single opening-balance row, so each query on this
		/// instance changes and returns the same object.
		/// </summary>
		private readonly RazaoDeClienteFornecedorDTO razao;

		public RazaoDeClienteFornecedorDTO Consulta(FiltroDoRazaoDeClienteFornecedorDTO filtro)
		{
			carregaSaldoInicial(filtro);
			carregaItens(filtro);
			calculaSaldos();
            
            if (filtro.IsCliente)
                inverteSinal();
			
            return razao;
		}

		private void carregaSaldoInicial(FiltroDoRazaoDeClienteFornecedorDTO filtro)
		{
			// With no start date there is no earlier period, so the opening balance keeps its
			// initial 0.
			if (!filtro.IsFiltrarPeriodo || !filtro.Periodo.ConsiderarDataInicial)
				return;

			var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

			// Requested companies are narrowed to the permitted ones; a disabled or empty filter
			// uses every permitted company.
			var idsEmpresas = filtro.IsFiltrarEmpresas && filtro.IdsEmpresas.Any()
				? filtro.IdsEmpresas.Intersect(idsEmpresasPermitidas).ToList()
				: idsEmpresasPermitidas.ToList();

			var partidas = Db.GetTable<PartidaContabil>().Where(partida =>
				idsEmpresas.Contains(partida.IdEmpresa)
                && filtro.IdsClientesFornecedores.Contains(partida.IdClienteFornecedor)

                && (!filtro.IsFiltrarPeriodo || !filtro.Periodo.ConsiderarDataInicial
					|| partida.DataReferencia < filtro.Periodo.DataInicial)

				&& (!filtro.IsFiltrarContasContabeis || filtro.IdsContasContabeis.Contains(partida.IdContaContabil))

                && (filtro.IsIncluirPrevisoes || !partida.IsPrevisao)
            );

			// Credits count as positive and debits as negative, so a credit of 100 and a debit of
			// 30 give 70.
			var somas = partidas.Select(partida => partida.Natureza == TipoPartidaContabil.CREDITO
				? partida.Valor
				: -partida.Valor)
				.ToList();

			var saldo = razao.Itens.First(c => c.IsSaldoInicial);
			saldo.ValorSaldo = somas.Any() ? somas.Sum(v => v) : decimal.Zero;
		}

		private void calculaSaldos()
		{
			// Starts at 1 because item 0 is the opening balance; a missing debit or credit counts
			// as 0, so 70 with debit 20 and credit 5 gives 55.
			for (int i = 1; i <= razao.Itens.Count - 1; i++)
			{
				var anterior = razao.Itens[i - 1];
				var atual = razao.Itens[i];

				atual.ValorSaldo = anterior.ValorSaldo - (atual.ValorDebito ?? 0) + (atual.ValorCredito ?? 0);
			}
		}

        private void inverteSinal()
        {
			foreach (var item in razao.Itens)
			{
				// For customers this shows debit balances as positive; a null balance stays null.
				item.ValorSaldo = item.ValorSaldo.HasValue
					? -item.ValorSaldo
					: null;
			}
		}


		public RazaoDeClienteFornecedorReader()
        {
            repositorio = new Repositorio();

            razao = new RazaoDeClienteFornecedorDTO()
            {
                Itens = new List<RazaoDeClienteFornecedorDTO.Item>
                {
                    new RazaoDeClienteFornecedorDTO.Item
                    {
                        IsSaldoInicial = true,
                        Descricao = "SALDO INICIAL",
                        ValorSaldo = 0
                    }
                }
            };
        }

	}

}
