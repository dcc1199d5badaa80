/*
 * Builds the invoice listing for a year, or for one month of it. Invoices for the permitted
 * companies are loaded into one shared result object, and then each invoice gets its due dates.
 * After that, the "VERTICAL" system parameter decides what else is added. For services, billing
 * forms are attached. Otherwise, product totals grouped by invoice are attached. The private row
 * classes hold query results keyed by invoice id so that lookups can attach them to the loaded
 * invoices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DTO = DataTransfer.DTO.FaturasDTO;
using DataAccess.Repository;
using DataAccess.Entity;
using DataAccess.DBView;
using Domain.entity;

namespace DataAccess.Reader
{
	public partial class FaturasReader : BasicReader
	{
		/// <summary>
		/// Instance state reused across calls: ListaFaturas fills and returns this same object, so
		/// a reader holds the result of its last listing.
		/// </summary>
		private readonly Repositorio repositorio = new Repositorio();
		private readonly DTO faturas = new DTO
		{
			Clientes = new Dictionary<int, DTO.Cliente>(),
			Empresas = new Dictionary<int, DTO.Empresa>(),
			Faturas = new List<DTO.Fatura>()
		};

		/// <summary>
		/// Loading the invoices must come first, because every later step walks faturas.Faturas and
		/// matches rows to it by invoice id.
		/// </summary>
		public DTO ListaFaturas(int ano, int mes)
		{
			// A year of zero skips all queries and returns the shared object as it stands, which
			// is empty on a new reader.
			if (ano == 0)
				return faturas;

			// A month of zero means the whole year (1 to 12); for example, mes = 3 gives the range
			// 3 to 3.
			var mesInicial = mes == 0 ? 1 : mes;
			var mesFinal = mes == 0 ? 12 : mes;
			var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
			var queryFaturas = recuperaFaturas(idsEmpresas, ano, mesInicial, mesFinal);
			var queryParcelas = recuperaParcelas(idsEmpresas, ano, mesInicial, mesFinal);

			carregaFaturas(queryFaturas);
			carregaParcelas(queryParcelas);
			faturas.Normaliza();

			var vertical = new ParametroDeSistemaRepository().ValorDeParametro("VERTICAL");

			if (vertical == "Serviços")
			{
				var queryFormasDeCobranca = recuperaFormasDeCobranca(idsEmpresas, ano, mesInicial, mesFinal);

				carregaFormasDeCobranca(queryFormasDeCobranca);

				return faturas;
			}

			// Products are fetched for the id span of the loaded invoices, 0 to 0 when none were
			// loaded. Rows for other invoices inside that span find no match when they are
			// attached.
			var idInicial = faturas.Faturas.Any() ? faturas.Faturas.Min(f => f.Id) : 0;
			var idFinal = faturas.Faturas.Any() ? faturas.Faturas.Max(f => f.Id) : 0;
			var queryProdutos = recuperaProdutos(idsEmpresas, idInicial, idFinal);

			carregaProdutos(queryProdutos);

			return faturas;
		}

		public List<DTO.Produto> ListaProdutosDaFatura(int idFatura)
		{
			return recuperaProdutos(idFatura).ToList();
		}

		/// <summary>
		/// Groups sold items by invoice, description and unit, and sums the confirmed quantities
		/// with null counted as 0. For example, rows with quantities 2 and null for the same
		/// product on invoice 5 give one row with a total of 2.
		/// </summary>
		private IEnumerable<Produto> recuperaProdutos(IEnumerable<int> idsEmpresas, int idFaturaInicial, int idFaturaFinal)
		{
			var query = Db.GetTable<VendaFaturadaDBView>().Where
			(
				venda =>
					venda.IdFatura != null &&
					venda.IdFatura >= idFaturaInicial &&
					venda.IdFatura <= idFaturaFinal &&
					idsEmpresas.Contains(venda.IdEmpresa)
			);

			var queryProdutos = query
				.GroupBy(venda => new
				{
					venda.IdFatura.Value,
					venda.Discriminacao,
					venda.AbreviaturaDaUnidadeDeMedida
				})
				.Select(grupo => new Produto
				{
					IdFatura = grupo.Key.Value,
					NomeDoProduto = grupo.Key.Discriminacao,
					AbreviaturaDaUnidadeDeMedida = grupo.Key.AbreviaturaDaUnidadeDeMedida,
					Quantidade = grupo.Sum(v => v.QuantidadeConfirmada ?? 0)
				});

			return queryProdutos;
		}

		private IEnumerable<DTO.Produto> recuperaProdutos(int idFatura)
		{
			var query = Db.GetTable<VendaFaturadaDBView>().Where(venda => venda.IdFatura == idFatura);

			var queryProdutos = query
				.GroupBy(venda => new
				{
					venda.Discriminacao,
					venda.AbreviaturaDaUnidadeDeMedida
				})
				.Select(grupo => new DTO.Produto
				{
					NomeDoProduto = grupo.Key.Discriminacao,
					AbreviaturaDaUnidadeDeMedida = grupo.Key.AbreviaturaDaUnidadeDeMedida,
					Quantidade = grupo.Sum(v => v.QuantidadeConfirmada ?? 0)
				});

			return queryProdutos;
		}

		/// <summary>
		/// Yields one row per receivable joined to its invoice, filtered by the invoice's issue
		/// year and month range.
		/// </summary>
		private IEnumerable<Parcela> recuperaParcelas(IEnumerable<int> idsEmpresas, int ano, int mesInicial, int mesFinal)
		{
			var faturaEntity = Db.GetTable<FaturaEntity>();
			var contaAReceberEntity = Db.GetTable<ContaAReceber>();

			var queryParcelas = faturaEntity
				.Join(contaAReceberEntity,
					f => f.Id,
					cr => cr.IdFatura,
					(fatura, contaAReceber) => new { fatura, contaAReceber })
				.Where(
					j => idsEmpresas.Contains(j.fatura.IdEmpresa) &&
					j.fatura.DataDeEmissao.Year == ano &&
					j.fatura.DataDeEmissao.Month >= mesInicial &&
					j.fatura.DataDeEmissao.Month <= mesFinal
				)
				.Select(j => new Parcela
				{
					IdFatura = j.fatura.Id,
					DataVencimento = j.contaAReceber.DataVencimento
				});

			return queryParcelas;
		}

		private void carregaFaturas(IEnumerable<DTO.Fatura> queryFaturas)
		{
			faturas.Faturas = queryFaturas.ToList();
			faturas.Normaliza();
		}

		/// <summary>
		/// Invoices with no matching items keep their current Produtos value. The invoice id is
		/// dropped when rows are copied into the public product type.
		/// </summary>
		private void carregaProdutos(IEnumerable<Produto> queryProdutos)
		{
			var lookupProdutos = queryProdutos.ToLookup(i => i.IdFatura);

			foreach (var fatura in faturas.Faturas)
			{
				var itens = lookupProdutos[fatura.Id];

				if (!itens.Any())
					continue;

				fatura.Produtos = new List<DTO.Produto>();

				foreach (var item in itens)
				{
					fatura.Produtos.Add
					(
						new DTO.Produto
						{
							NomeDoProduto = item.NomeDoProduto,
							Quantidade = item.Quantidade,
							AbreviaturaDaUnidadeDeMedida = item.AbreviaturaDaUnidadeDeMedida
						}
					);
				}
			}
		}

		private void carregaParcelas(IEnumerable<Parcela> queryParcelas)
		{
			var lookupParcelas = queryParcelas.ToLookup(i => i.IdFatura);

			foreach (var fatura in faturas.Faturas)
			{
				// Every invoice gets a list of due dates sorted ascending, which is empty when it
				// has no receivables.
				fatura.Vencimentos = lookupParcelas[fatura.Id].Select(p => p.DataVencimento).OrderBy(p => p).ToList();
			}
		}

		private void carregaFormasDeCobranca(IEnumerable<FormaDeCobranca> queryFormasDeCobranca)
		{
			var lookupFormasDeCobranca = queryFormasDeCobranca.ToLookup(f => f.IdFatura);

			foreach (var fatura in faturas.Faturas)
			{
				// Repeated billing-form descriptions for the same invoice are collapsed to one.
				fatura.FormasDeCobranca = lookupFormasDeCobranca[fatura.Id].Select(f => f.Descricao).Distinct().ToList();
			}
		}

		private class Produto
		{
			public int IdFatura { get; set; }
			public string NomeDoProduto { get; set; }
			public string AbreviaturaDaUnidadeDeMedida { get; set; }
			public decimal Quantidade { get; set; }
		}

		private class Parcela
		{
			public int IdFatura { get; set; }
			public DateTime DataVencimento { get; set; }
		}

		private class FormaDeCobranca
		{
			public int IdFatura { get; set; }
			public string Descricao { get; set; }
		}
	}
}
