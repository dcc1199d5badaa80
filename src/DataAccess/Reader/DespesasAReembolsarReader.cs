/*
 * Reads reimbursable expenses through LINQ to SQL. A company-and-client hierarchy is built by
 * grouping the rows of QueryEmpresasEClientes. ListaDespesas narrows a projection of the expense
 * view to one company and client, orders it by document date, and asks the DTO to compute
 * balances.
 */
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DataBase;
using DataTransfer.DTO;
using Domain.interfaces;
using System.Collections.Generic;
using System.Data.Linq;

namespace DataAccess.Reader
{
	public partial class DespesasAReembolsarReader : BasicReader
	{
		/// <summary>
		/// Holds one row of QueryEmpresasEClientes, pairing a company with one of its clients by id
		/// and name.
		/// </summary>
		private class EmpresaECliente
		{
			public int IdEmpresa { get; set; }
			public int IdCliente { get; set; }
			public string NomeDaEmpresa { get; set; }
			public string NomeDoCliente { get; set; }
		}

		/// <summary>
		/// Deferred query; nothing is executed until it is enumerated, so callers can add filters
		/// that run in the database.
		/// </summary>
		private IQueryable<DespesasAReembolsarDTO.Item> QueryItens
		{
			get
			{
				IQueryable<DespesasAReembolsarDTO.Item> query =
				from despesa in this.Db.GetTable<DespesaAReembolsarDBView>()
				select new DespesasAReembolsarDTO.Item()
				{
					DataDoDocumento = despesa.DataDoDocumento,
					Descricao = despesa.Descricao,
					Id = despesa.Id,
					IdCliente = despesa.IdCliente,
					IdEmpresa = despesa.IdEmpresa,
					IdFatura = despesa.IdFatura,
					IdFornecedor = despesa.IdFornecedor,
					IdNotaDeDebito = despesa.IdNotaDeDebito,
					IdOrigem = despesa.IdOrigem,
					NomeDoFornecedor = despesa.NomeDoFornecedor,
					NumeroDoDocumento = despesa.NumeroDoDocumento,
					Origem = despesa.Origem,
					ValorDebito = despesa.ValorDebito,
					ValorCredito = despesa.ValorCredito
				};

				return query;
			}
		}

		public HierarquiaDeDespesasAReembolsarDTO ConsultaHierarquia()
		{
			var relatorio = new HierarquiaDeDespesasAReembolsarDTO { Empresas = new List<HierarquiaDeDespesasAReembolsarDTO.Empresa>() };
			HierarquiaDeDespesasAReembolsarDTO.Empresa empresa = null;
			foreach (var empresaECliente in QueryEmpresasEClientes.ToList())
			{
				// A new company node starts whenever IdEmpresa differs from the previous row's.
				// The input must therefore list each company's rows together. For ids 1,1,2,1,
				// company 1 would appear twice.
				if (empresa == null || empresaECliente.IdEmpresa != empresa.Id)
				{
					empresa = new HierarquiaDeDespesasAReembolsarDTO.Empresa { Id = empresaECliente.IdEmpresa, Nome = empresaECliente.NomeDaEmpresa, Clientes = new List<HierarquiaDeDespesasAReembolsarDTO.Cliente>() };
					relatorio.Empresas.Add(empresa);
				}
				var cliente = new HierarquiaDeDespesasAReembolsarDTO.Cliente { Id = empresaECliente.IdCliente, Nome = empresaECliente.NomeDoCliente };
				empresa.Clientes.Add(cliente);
			}
			return relatorio;
		}

		public DespesasAReembolsarDTO ListaDespesas(int idEmpresa, int idCliente)
		{
			var query = QueryItens;
			query = query.Where(n => n.IdEmpresa == idEmpresa);
			query = query.Where(n => n.IdCliente == idCliente);
			// The items reach CalculaSaldos in document-date order.
			query = query.OrderBy(d => d.DataDoDocumento);
			var relatorio = new DespesasAReembolsarDTO { Itens = query.ToList() };
			relatorio.CalculaSaldos();
			return relatorio;
		}
	}
}
