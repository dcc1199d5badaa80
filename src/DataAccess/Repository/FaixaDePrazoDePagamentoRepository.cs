/*
 * Loads payment-term ranges and their installment terms through LINQ to SQL, projecting entity
 * rows into business objects. Reads go through a per-database cache that is built from the tables
 * on first use. Saving stages the range first, then its terms, and then updates the cache. These
 * methods only queue inserts, updates and deletes on the data context and never call SubmitChanges
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using System.Data.Linq;
using Domain.Financeiro;
using Domain.interfaces;

namespace DataAccess.Repository {
	public class FaixaDePrazoDePagamentoRepository : RepositoryBase, IFaixaDePrazoDePagamentoRepository {
		private IQueryable<FaixaDePrazoDePagamentoBO> QueryFaixas {
			get {
				Table<FaixaDePrazoDePagamentoEntity> entityFaixas = Db.GetTable<FaixaDePrazoDePagamentoEntity>();
				IQueryable<FaixaDePrazoDePagamentoBO> faixas = entityFaixas.Select(faixa => new FaixaDePrazoDePagamentoBO //
					{
						Id = faixa.Id,
						TimeStamp = faixa.TimeStamp,
						ValorLimite = faixa.ValorLimite,
					});
				return faixas;
			}
		}

		private IQueryable<FaixaDePrazoDePagamentoBO.Prazo> QueryPrazos {
			get {
				Table<PrazoDePagamentoEntity> entityPrazos = Db.GetTable<PrazoDePagamentoEntity>();
				IQueryable<FaixaDePrazoDePagamentoBO.Prazo> prazos = entityPrazos.Select(prazo => new FaixaDePrazoDePagamentoBO.Prazo //
					{
						DiasDePrazo = prazo.DiasDePrazo,
						Id = prazo.Id,
						IdFaixa = prazo.IdFaixa,
						NumeroDaParcela = prazo.NumeroDaParcela,
						Percentagem = prazo.Percentagem,
					});
				return prazos;
			}
		}
		
		public FaixaDePrazoDePagamentoCache Cache {
			get {
				var context = CacheProvider.RecuperaCache(Db.Connection.Database);
				// The cache is looked up by the connection's database name. On its first access it
				// is filled from lista(), and later calls reuse the stored instance.
				return context.FaixasDePrazoDePagamento ?? (context.FaixasDePrazoDePagamento = new FaixaDePrazoDePagamentoCache(lista()));
			}
		}

		public List<FaixaDePrazoDePagamentoBO> Lista() {
			return Cache.Faixas.OrderBy(f => f.ValorLimite).ToList();
		}

		public FaixaDePrazoDePagamentoBO ConsultaFaixa(int idFaixa) {
			// An unknown id returns null instead of throwing.
			return Cache.FaixasPorId.ContainsKey(idFaixa) ? Cache.FaixasPorId[idFaixa] : null;
		}

		public void SalvaFaixa(FaixaDePrazoDePagamentoBO faixa) {
			// The range is staged before its terms. Only after both are staged is the cache
			// updated with the business object.
			salvaFaixa(faixa);
			salvaPrazos(faixa);
			Cache.Atualiza(faixa);
		}

		public void ExcluiFaixa(int idFaixa) {
			FaixaDePrazoDePagamentoEntity faixa = Db.GetTable<FaixaDePrazoDePagamentoEntity>()//
				.Cast<FaixaDePrazoDePagamentoEntity>()//
				.Where(f => f.Id == idFaixa)//
				.FirstOrDefault();
			if (faixa == null)
				throw new Exception("Faixa de prazo não encontrada!");

			Db.GetTable<FaixaDePrazoDePagamentoEntity>().DeleteOnSubmit(faixa);
			Cache.Exclui(idFaixa);
		}

		private List<FaixaDePrazoDePagamentoBO> lista() {
			List<FaixaDePrazoDePagamentoBO> faixas = QueryFaixas.OrderBy(f => f.ValorLimite).ToList();

			// One query loads every term and groups it by IdFaixa. A range with no terms gets an
			// empty group from the lookup, so AdicionaPrazos receives an empty sequence.
			var prazosPorFaixa = QueryPrazos.ToLookup(p => p.IdFaixa);
			foreach (FaixaDePrazoDePagamentoBO faixa in faixas)
				faixa.AdicionaPrazos(prazosPorFaixa[faixa.Id].OrderBy(p => p.NumeroDaParcela));

			return faixas;
		}

		private void salvaFaixa(FaixaDePrazoDePagamentoBO faixa) {
			// An Id of 0 marks a new range and is inserted. Any other Id must already exist, or an
			// exception is thrown. In both branches the business object subscribes to the entity's
			// PropertyChanged events.
			if (faixa.Id == 0) {
				var entity = new FaixaDePrazoDePagamentoEntity();
				adapta(faixa, entity);
				entity.PropertyChanged += faixa.EntityChanged;
				Db.GetTable<FaixaDePrazoDePagamentoEntity>().InsertOnSubmit(entity);
			} else {
				FaixaDePrazoDePagamentoEntity entity = Db.GetTable<FaixaDePrazoDePagamentoEntity>()//
					.Cast<FaixaDePrazoDePagamentoEntity>()//
					.Where(f => f.Id == faixa.Id)//
					.FirstOrDefault();
				if (entity == null)
					throw new Exception("Faixa de prazo não encontrada!");

				adapta(faixa, entity);
				entity.PropertyChanged += faixa.EntityChanged;
			}
		}

		private void salvaPrazos(FaixaDePrazoDePagamentoBO faixa) {
			// The range's stored terms are keyed by Id. Each term still present in faixa.Prazos is
			// removed from this dictionary, and whatever is left over is deleted afterwards.
			// Example: stored ids {1,2,3} and BO terms {1,3,new} update 1 and 3, insert the new
			// one and delete 2.
			Dictionary<int, PrazoDePagamentoEntity> prazosOriginais = //
				Db.GetTable<PrazoDePagamentoEntity>()//
					.Where(p => p.IdFaixa == faixa.Id)//
					.ToDictionary(i => i.Id);

			foreach (FaixaDePrazoDePagamentoBO.Prazo prazo in faixa.Prazos) {
				if (prazo.Id == 0) {
					var entity = new PrazoDePagamentoEntity();
					adapta(prazo, entity);
					prazo.PropertyChanged += entity.BOChanged;
					entity.PropertyChanged += prazo.EntityChanged;
					Db.GetTable<PrazoDePagamentoEntity>().InsertOnSubmit(entity);
				} else {
					// A nonzero Id that is not among this range's stored terms throws.
					if (!prazosOriginais.ContainsKey(prazo.Id))
						throw new Exception("Prazo não encontrado!");

					var entity = prazosOriginais[prazo.Id];
					prazo.PropertyChanged += entity.BOChanged;
					prazosOriginais.Remove(prazo.Id);

					adapta(prazo, entity);
					entity.PropertyChanged += prazo.EntityChanged;
				}
			}
			if (prazosOriginais.Any())
				Db.GetTable<PrazoDePagamentoEntity>().DeleteAllOnSubmit(prazosOriginais.Values);
		}

		private void adapta(FaixaDePrazoDePagamentoBO dto, FaixaDePrazoDePagamentoEntity entity) {
			entity.Id = dto.Id;
			entity.ValorLimite = dto.ValorLimite;
			Copia(dto.TimeStamp, entity.TimeStamp);
		}

		private void adapta(FaixaDePrazoDePagamentoBO.Prazo bo, PrazoDePagamentoEntity entity) {
			entity.DiasDePrazo = bo.DiasDePrazo;
			entity.Id = bo.Id;
			entity.IdFaixa = bo.IdFaixa;
			entity.NumeroDaParcela = bo.NumeroDaParcela;
			entity.Percentagem = bo.Percentagem;
		}
	}
}
