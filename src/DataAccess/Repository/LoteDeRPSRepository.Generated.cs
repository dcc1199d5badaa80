/*
 * Reads and saves RPS batches as LoteDeRPSBO through the LINQ to SQL context, and assigns batch
 * ids in code. A new batch gets the highest stored Id plus one, and that id is written back to the
 * business object before the insert is queued.
 */
using System;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;
using Infra;
using Domain.exception;
using Domain.annotations;
using System.ComponentModel;

namespace DataAccess.Repository
{
	public class LoteDeRPSRepository : RepositoryBase, Domain.interfaces.ILoteDeRPSRepository
	{
		public IQueryable<Domain.Servicos.LoteDeRPSBO> QueryLotes {
			get {
				Table<LoteDeRPSEntity> table = Db.GetTable<LoteDeRPSEntity>();

				var query = from lote in table
							select new Domain.Servicos.LoteDeRPSBO { 
								DataRecebimento = lote.DataRecebimento,
								Id = lote.Id,
								IdEmpresa = lote.IdEmpresa,
								NumeroDoLote = lote.NumeroDoLote,
								NumeroProtocolo = lote.NumeroProtocolo,
								Situacao = lote.Situacao,
								TimeStamp = lote.TimeStamp
							};

				return query;
			}
		}

		public Domain.Servicos.LoteDeRPSBO ConsultaLote(int idLote) {
			var query = QueryLotes.Where(l => l.Id == idLote);
			return query.FirstOrDefault();
		}

		public void SalvaLote(Domain.Servicos.LoteDeRPSBO lote) {
			void PreencheEntity(LoteDeRPSEntity entity) {
				entity.DataRecebimento = lote.DataRecebimento;
				entity.IdEmpresa = lote.IdEmpresa;
				entity.NumeroDoLote = lote.NumeroDoLote;
				entity.NumeroProtocolo = lote.NumeroProtocolo;
				entity.Situacao = lote.Situacao;
				Copia(lote.TimeStamp, entity.TimeStamp);
			}

			Table<LoteDeRPSEntity> table = Db.GetTable<LoteDeRPSEntity>();

			// Id 0 means a new batch; otherwise the stored row is updated, or a missing row
			// throws.
			if (lote.Id == 0) {
				LoteDeRPSEntity entity = new LoteDeRPSEntity { 
					Id = ConsultaUltimoId() + 1
				};
				// Copied back at once so the caller has the new id before SubmitChanges; for
				// example, a highest stored Id of 41 gives 42.
				lote.Id = entity.Id;
				PreencheEntity(entity);
				entity.PropertyChanged += new PropertyChangedEventHandler(lote.EntityChanged);
				
				table.InsertOnSubmit(entity);
			} else {
				LoteDeRPSEntity entity = table.Cast<LoteDeRPSEntity>().Where(l => l.Id == lote.Id).FirstOrDefault();
				if (entity == null) throw new Exception("Lote não encontrado!");
				PreencheEntity(entity);
				entity.PropertyChanged += new PropertyChangedEventHandler(lote.EntityChanged);
			}
		}
		/// <summary>
		/// Max over an empty table fails, and any failure is caught and turned into 0, so the first
		/// batch gets Id 1.
		/// </summary>
		public int ConsultaUltimoId() {
			try {
				return Db.GetTable<LoteDeRPSEntity>().Cast<LoteDeRPSEntity>().Select(l => l.Id).Max();
			} catch {
				return 0;
			}
		}
	}
}
