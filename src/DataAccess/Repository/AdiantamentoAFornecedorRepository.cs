/*
 * Reads, updates and deletes advance records. It maps each `Adiantamento` table row to an
 * `AdiantamentoAFornecedorBO` through one shared projection. Reads can be served from an optional
 * in-memory pool loaded by date. Inserts and deletes are only queued on the shared `Db` context
 * until changes are submitted elsewhere, while `AlteraData` writes straight to the database inside
 * the context's current transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.Common;

namespace DataAccess.Repository
{
	using Context;
	using Domain.interfaces;
	using Domain.entity;
	using Domain.Financeiro;

	public class AdiantamentoAFornecedorRepository : RepositoryBase, IAdiantamentoAFornecedorRepository
	{
		/// <summary>
		/// Deferred LINQ projection that every query method composes its filters onto, so each
		/// filter runs in the database rather than in memory.
		/// </summary>
		private System.Linq.IQueryable<AdiantamentoAFornecedorBO> QueryAdiantamentos
		{
			get
			{
				return from adiantamento in Db.GetTable<Adiantamento>()
					select new AdiantamentoAFornecedorBO
					{
						CustoMedio = adiantamento.CustoMedio,
						Data = adiantamento.Data,
						DataEHora = adiantamento.DataEHora,
						Historico = adiantamento.Historico,
						Id = adiantamento.Id,
						IdAnoAgricola = adiantamento.IdAnoAgricola,
						IdContaCorrente = adiantamento.IdContaCorrente,
						IdContaDeAdiantamento = adiantamento.IdContaDeAdiantamento,
						IdImovelRural = adiantamento.IdImovelRural,
						IdItemDeEstoque = adiantamento.IdItemDeEstoque,
						IdLocalArmazenagem = adiantamento.IdLocalArmazenagem,
						IdMovimentacaoFinanceira = adiantamento.IdMovimentacaoFinanceira,
						IdOrigemDaBaixa = adiantamento.IdOrigemDaBaixa,
						IdUnidadeDeNegocio = adiantamento.IdUnidadeDeNegocio,
						IdUsuario = adiantamento.IdUsuario,
						Natureza = adiantamento.Natureza,
						NumeroDocumento = adiantamento.NumeroDocumento,
						OrigemDaBaixa = adiantamento.OrigemDaBaixa,
						PrecoUnitario = adiantamento.PrecoUnitario,
						Quantidade = adiantamento.Quantidade,
						Saldo = adiantamento.Saldo,
						TimeStamp = adiantamento.TimeStamp,
						Tipo = adiantamento.Tipo,
						Valor = adiantamento.Valor,
					};
			}
		}
		/// <summary>
		/// Snapshot cache keyed by Id; null until `CarregaPool` runs, and not refreshed by `Salva`,
		/// `Exclui` or `AlteraData`.
		/// </summary>
		private Dictionary<int, AdiantamentoAFornecedorBO> Pool { get; set; }

		public void CarregaPool(DateTime dataInicial)
		{
			// `ToDictionary` throws if two rows share an Id; a later call replaces the whole pool
			// rather than merging.
			this.Pool = QueryAdiantamentos.Where(a => a.Data >= dataInicial).ToDictionary(a => a.Id);
		}

		public AdiantamentoAFornecedorBO Consulta(int idAdiantamento)
		{
			// Records dated before the pool's start date, or created after loading, fall through
			// to a database query.
			if (this.Pool != null && this.Pool.ContainsKey(idAdiantamento))
				return this.Pool[idAdiantamento];

			return QueryAdiantamentos.FirstOrDefault(a => a.Id == idAdiantamento);
		}

		public AdiantamentoAFornecedorBO ConsultaAdiantamentoVinculadoAMovimentacaoFinanceira(int idMovimentacaoFinanceira)
		{
			return QueryAdiantamentos.FirstOrDefault(a => a.IdMovimentacaoFinanceira == idMovimentacaoFinanceira);
		}

		public List<AdiantamentoAFornecedorBO> ListaAdiantamentosVinculadosAMovimentacoesFinanceiras(List<int> idsMovimentacoesFinanceiras)
		{
			// The null check keeps `.Value` from failing on unlinked records; an empty id list
			// matches nothing and yields an empty list.
			var qAdiantamentos = from adiantamento in this.QueryAdiantamentos
						 where adiantamento.IdMovimentacaoFinanceira != null && idsMovimentacoesFinanceiras.Contains(adiantamento.IdMovimentacaoFinanceira.Value)
						 select adiantamento;
			return qAdiantamentos.ToList();
		}

		public AdiantamentoAFornecedorBO ConsultaBaixa(string origem, int idOrigem)
		{
			return QueryAdiantamentos.FirstOrDefault(a => a.OrigemDaBaixa == origem && a.IdOrigemDaBaixa == idOrigem);
		}

		public AdiantamentoAFornecedorBO ConsultaUltimaBaixa(int idConta)
		{
			// When several write-offs share the latest `Data`, which one is returned is not fixed
			// by this ordering.
			var qCompras = from adiantamento in QueryAdiantamentos
						   where adiantamento.IdContaDeAdiantamento == idConta && adiantamento.Tipo == "Baixa"
						   orderby adiantamento.Data descending
						   select adiantamento;
			return qCompras.FirstOrDefault();
		}

		public void AlteraData(int idAdiantamento, DateTime data)
		{
			// Raw SQL bypasses the context's change tracking and the pool, so loaded objects keep
			// the old date.
			var command = Db.Connection.CreateCommand();
			command.Transaction = Db.Transaction;
			command.CommandText = "update Adiantamento set data = @data where id = @idAdiantamento;";
			command.AddParameter("@idAdiantamento", idAdiantamento);
			command.AddParameter("@data", data);
			command.ExecuteNonQuery();
		}

		public void Salva(AdiantamentoAFornecedorBO adiantamento)
		{
			// Id 0 marks a new record to insert; any other Id must already exist or an exception
			// is thrown.
			if (adiantamento.Id == 0)
			{
				var entity = new Adiantamento();
				this.adapta(adiantamento, entity);

				// Subscribed only after copying, so the copy itself is not reported back; later
				// changes to the entity's properties notify the business object.
				entity.PropertyChanged += new PropertyChangedEventHandler(adiantamento.EntityChanged);

				// Only queued: nothing reaches the database until the context submits its changes.
				Db.GetTable<Adiantamento>().InsertOnSubmit(entity);
			}
			else
			{
				var entity = Db.GetTable<Adiantamento>().Cast<Adiantamento>().Where(a => a.Id == adiantamento.Id).FirstOrDefault();
				if (entity == null)
					throw new Exception("Adiantamento não encontrado!");

				this.adapta(adiantamento, entity);

				entity.PropertyChanged += new PropertyChangedEventHandler(adiantamento.EntityChanged);
			}
		}

		public void Salva(IEnumerable<AdiantamentoAFornecedorBO> adiantamentos)
		{
			foreach (var adiantamento in adiantamentos)
			{
				this.Salva(adiantamento);
			}
		}

		public void Exclui(int idAdiantamento)
		{
			var entity = Db.GetTable<Adiantamento>().Cast<Adiantamento>().Where(a => a.Id == idAdiantamento).FirstOrDefault();
			if (entity == null)
				throw new Exception("Adiantamento não encontrado!");

			// Queued like inserts; the row stays until changes are submitted.
			Db.GetTable<Adiantamento>().DeleteOnSubmit(entity);
		}

		/// <summary>
		/// Copies business-object values onto the entity; `Id` and `Saldo` are not written here.
		/// </summary>
		private void adapta(AdiantamentoAFornecedorBO bo, Adiantamento entity)
		{
			this.Copia(bo.TimeStamp, entity.TimeStamp);
			entity.CustoMedio = bo.CustoMedio;
			entity.Data = bo.Data;
			entity.DataEHora = bo.DataEHora;
			entity.Historico = bo.Historico;
			entity.IdAnoAgricola = bo.IdAnoAgricola;
			entity.IdContaCorrente = bo.IdContaCorrente;
			entity.IdContaDeAdiantamento = bo.IdContaDeAdiantamento;
			entity.IdImovelRural = bo.IdImovelRural;
			entity.IdItemDeEstoque = bo.IdItemDeEstoque;
			entity.IdLocalArmazenagem = bo.IdLocalArmazenagem;
			entity.IdMovimentacaoFinanceira = bo.IdMovimentacaoFinanceira;
			entity.IdOrigemDaBaixa = bo.IdOrigemDaBaixa;
			entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
			entity.IdUsuario = bo.IdUsuario;
			entity.Natureza = bo.Natureza;
			entity.NumeroDocumento = bo.NumeroDocumento;
			entity.OrigemDaBaixa = bo.OrigemDaBaixa;
			entity.PrecoUnitario = bo.PrecoUnitario;
			entity.Quantidade = bo.Quantidade;
			entity.Tipo = bo.Tipo;
			entity.Valor = bo.Valor;
		}
	}
}
