/*
 * Projects rows of the billable-item view into FaturavelDTO as a deferred query. Two methods run
 * it: one lists the items produced by a given service order for its client, and the other fetches
 * one item by id. Each call builds a fresh query, so no state is shared between calls.
 */
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DataBase;
using DataTransfer.DTO;
using Domain.Compras;
using Domain.EntradasDeNotasBO;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Data.Linq;

namespace DataAccess.Reader
{
	public class FaturavelReader : BasicReader
	{
		/// <summary>
		/// Typed as the IRepositorio interface and created with the reader.
		/// </summary>
		private readonly IRepositorio repositorio = new Repositorio();

		/// <summary>
		/// Holds an invoice line's ids, number, issue date, supplier, optional stock item, value
		/// and withholdings.
		/// </summary>
		private class ItemDeNota
		{
			public int IdFaturavel { get; set; }
			public int IdNota { get; set; }
			public int NumeroNotaFiscal { get; set; }
			public DateTime DataDeEmissao { get; set; }
			public int IdFornecedor { get; set; }
			public string NomeDoFornecedor { get; set; }
			public int? IdItemDeEstoque { get; set; }
			public decimal Valor { get; set; }
			public decimal ValorRetencoes { get; set; }
		}

		private IQueryable<FaturavelDTO> QueryFaturaveis
		{
			get
			{
				IQueryable<FaturavelDTO> query =
				from faturavel in this.Db.GetTable<FaturavelDBView>()
				select new FaturavelDTO
				{
					DataDeCriacao = faturavel.DataDeCriacao,
					DataDeVencimento = faturavel.DataDeVencimento,
					Descricao = faturavel.Descricao,
					Id = faturavel.Id,
					IdCliente = faturavel.IdCliente,
					IdEmpresa = faturavel.IdEmpresa,
					IdItemDeNotaFiscal = faturavel.IdItemDeNotaFiscal,
					IdOrigem = faturavel.IdOrigem,
					IdSacado = faturavel.IdSacado,
					IdServico = faturavel.IdServico,
					IdUnidadeDeNegocio = faturavel.IdUnidadeDeNegocio,
					IdContaDeReceita = faturavel.IdContaDeReceita,
					IdContrato = faturavel.IdContrato,
					NomeDoDepartamento = faturavel.NomeDoDepartamento,
					NomeDaUnidade = faturavel.NomeDaUnidade,
					NomeDoCentroDeCustos = faturavel.NomeDoCentroDeCustos,
					NumeroDaDotacao = faturavel.NumeroDaDotacao,
					NumeroDaNotaDeEmpenho = faturavel.NumeroDaNotaDeEmpenho,
					NumeroDaNotaFiscal = faturavel.NumeroDaNotaFiscal,
					NumeroDaOS = faturavel.NumeroDaOS,
					NumeroDoContrato = faturavel.NumeroDoContrato,
					NumeroOuIdDoContrato = faturavel.NumeroDoContrato ?? faturavel.Id.ToString(),
					Origem = faturavel.Origem,
					PlacaOuIdentificacao = faturavel.PlacaOuIdentificacao,
					Quantidade = faturavel.Quantidade,
					Observacoes = faturavel.Observacoes,
					SaldoFaturamentoAntecipado = faturavel.SaldoFaturamentoAntecipado,
					Situacao = faturavel.Situacao,
					TimeStamp = faturavel.TimeStamp,
					UnidadeDeMedida = faturavel.UnidadeDeMedida,
					ValorAjuste = faturavel.ValorAjuste,
					ValorMateriais = faturavel.ValorMateriais,
					ValorServicos = faturavel.ValorServicos,
					ValorTotal = faturavel.ValorTotal,
					ValorUnitario = faturavel.ValorUnitario
				};

				return query;
			}
		}

		public List<FaturavelDTO> ListaFaturaveis(OrdemDeServicoFrotasBO ordemDeServico)
		{
			// The Origem literal must match the view's value exactly. IdOrigem is compared with
			// the service order number, not with its id.
			var queryFaturaveis = QueryFaturaveis
				.Where(f => f.IdCliente == ordemDeServico.IdCliente && f.Origem == "Ordem de serviço" && f.IdOrigem == ordemDeServico.NumeroDaOS)
				.OrderBy(f => f.Id);
			return queryFaturaveis.ToList();
		}

		public FaturavelDTO ConsultaFaturavel(int idFaturavel)
		{
			IQueryable<FaturavelDTO> query = QueryFaturaveis.Where(faturavel => faturavel.Id == idFaturavel);
			// Returns null when no item has that id.
			return query.FirstOrDefault();
		}
	}
}
