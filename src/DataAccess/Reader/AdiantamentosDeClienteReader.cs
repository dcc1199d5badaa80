/*
 * Builds a customer-advance statement with running balances for one company and client. The
 * constructor seeds the shared adiantamentos DTO with an opening-balance item at index 0, and
 * ListaAdiantamentos fills and returns that same instance. The steps must run in order: opening
 * balance, items, running balances, then sign inversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;

namespace DataAccess.Reader
{
	public partial class AdiantamentosDeClienteReader:BasicReader
	{
		private readonly IRepositorio repositorio;
		private readonly AdiantamentosDeClienteDTO adiantamentos;
		private ContaContabilBO contaDeAdiantamentos;

		/// <summary>
		/// Loads the parameterized advances account on first use and caches it. It throws if the
		/// parameter is not set, and it gives the account this reader's repository when the account
		/// has none.
		/// </summary>
		private ContaContabilBO ContaDeAdiantamentos
		{
			get
			{
				if (contaDeAdiantamentos != null)
					return contaDeAdiantamentos;

				contaDeAdiantamentos = repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES");
				if (contaDeAdiantamentos == null)
					throw new Exception("Conta de adiantamentos de clientes não parametrizada!");

				contaDeAdiantamentos.Repositorio = contaDeAdiantamentos.Repositorio ?? repositorio;
				return contaDeAdiantamentos;
			}
		}

		public AdiantamentosDeClienteReader()
		{
			repositorio = new Repositorio();
			adiantamentos = new AdiantamentosDeClienteDTO
			{
				Itens = new List<AdiantamentosDeClienteDTO.Item>
				{
					new AdiantamentosDeClienteDTO.Item{IsSaldoInicial = true, Descricao = "SALDO INICIAL", ValorSaldo = 0},
				}
			};
		}

		public AdiantamentosDeClienteDTO ListaAdiantamentos(FiltroDeAdiantamentosDeClienteDTO filtro)
		{
			carregaSaldoInicial(filtro);
			carregaItens(filtro);
			calculaSaldos();
			inverteSinal();

			return adiantamentos;
		}

		private void carregaSaldoInicial(FiltroDeAdiantamentosDeClienteDTO filtro)
		{
			// When there is no period filter or no start date, the opening balance keeps the 0 set
			// in the constructor.
			if (!filtro.IsFiltrarPeriodo || !filtro.Periodo.ConsiderarDataInicial)
				return;

			// Sums postings to the advances account dated before the start date, with credits
			// positive and debits negative. For example, credits of 500 and a debit of 200 give an
			// opening balance of 300.
			var query = from partida in Db.GetTable<Domain.entity.PartidaContabil>()
						where partida.IdContaContabil == ContaDeAdiantamentos.Id &&
						partida.IdEmpresa == filtro.IdEmpresa &&
						partida.IdClienteFornecedor == filtro.IdCliente &&
						(!filtro.IsFiltrarPeriodo || !filtro.Periodo.ConsiderarDataInicial || partida.DataReferencia < filtro.Periodo.DataInicial)
						select partida.Natureza == "CREDITO" ? partida.Valor : -partida.Valor;

			var valores = query.ToList();
			var itemSaldoInicial = adiantamentos.Itens.FirstOrDefault(c => c.IsSaldoInicial);
			itemSaldoInicial.ValorSaldo = valores.Any() ? valores.Sum(v => v) : 0;
		}

		private void calculaSaldos()
		{
			// Starts at index 1 because item 0 is the opening balance. Each balance is the
			// previous balance minus debit plus credit, so 300 - 100 + 50 gives 250.
			for (var i = 1; i <= adiantamentos.Itens.Count - 1; i++)
			{
				var itemAnterior = adiantamentos.Itens[i - 1];
				var item = adiantamentos.Itens[i];
				item.ValorSaldo = itemAnterior.ValorSaldo - item.ValorDebito + item.ValorCredito;
			}
		}

		private void inverteSinal()
		{
			foreach (var item in adiantamentos.Itens)
			{
				// Flips the sign of every item, the opening balance included, so a balance of 250
				// is returned as -250.
				item.ValorSaldo = -item.ValorSaldo;
			}
		}
	}
}
