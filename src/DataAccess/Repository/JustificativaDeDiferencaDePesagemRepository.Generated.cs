/*
 * Keeps the justification recorded for a weighing difference, and in practice keys it by the
 * weighing's IdPesagem: lookups and deletes search by IdPesagem, not by the row Id. Reads project
 * entity rows into JustificativaDeDiferencaDePesagemBO through a deferred LINQ to SQL query.
 * Saving always queues a new row, so there is no update path here.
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
	public class JustificativaDeDiferencaDePesagemRepository : RepositoryBase, Domain.interfaces.IJustificativaDeDiferencaDePesagemRepository
	{
		/// <summary>
		/// Public, so callers can compose further filters onto it, and those filters still run as
		/// SQL.
		/// </summary>
		public IQueryable<Domain.Estoques.JustificativaDeDiferencaDePesagemBO> QueryJustificativas {
			get {
				Table<JustificativaDeDiferencaDePesagemEntity> table = Db.GetTable<JustificativaDeDiferencaDePesagemEntity>();

				var query = from justificativa in table
							select new Domain.Estoques.JustificativaDeDiferencaDePesagemBO { 
								Id = justificativa.Id,
								Data = justificativa.Data,
								IdPesagem = justificativa.IdPesagem,
								IdUsuario = justificativa.IdUsuario,
								PesoJustificadoEntrada = justificativa.PesoJustificadoEntrada,
								PesoJustificadoSaida = justificativa.PesoJustificadoSaida,
								Texto = justificativa.Texto,
								TimeStamp = justificativa.TimeStamp
							};

				return query;
			}
		}

		public Domain.Estoques.JustificativaDeDiferencaDePesagemBO ConsultaJustificativaDaPesagem(int idPesagem) {
			// Returns null when the weighing has no justification; if several exist,
			// FirstOrDefault is given no ordering to pick by.
			return QueryJustificativas.FirstOrDefault(a => a.IdPesagem == idPesagem);
		}

		public void SalvaJustificativa(Domain.Estoques.JustificativaDeDiferencaDePesagemBO justificativa) {
			Table<JustificativaDeDiferencaDePesagemEntity> table = Db.GetTable<JustificativaDeDiferencaDePesagemEntity>();

			// Id and TimeStamp are left unset on the new entity, unlike the other fields copied
			// from the business object.
			JustificativaDeDiferencaDePesagemEntity entity = new JustificativaDeDiferencaDePesagemEntity {
				Data = justificativa.Data,
				IdPesagem = justificativa.IdPesagem,
				IdUsuario = justificativa.IdUsuario,
				PesoJustificadoEntrada = justificativa.PesoJustificadoEntrada,
				PesoJustificadoSaida = justificativa.PesoJustificadoSaida,
				Texto = justificativa.Texto
			};
			
			entity.PropertyChanged += new PropertyChangedEventHandler(justificativa.EntityChanged);
			
			table.InsertOnSubmit(entity);
		}

		public void ExcluiJustificativa(int idPesagem) {
			Table<JustificativaDeDiferencaDePesagemEntity> table = Db.GetTable<JustificativaDeDiferencaDePesagemEntity>();
			// Only the first justification found for the weighing is queued for deletion; finding
			// none throws.
			JustificativaDeDiferencaDePesagemEntity entity = table.Cast<JustificativaDeDiferencaDePesagemEntity>().Where(j => j.IdPesagem == idPesagem).FirstOrDefault();
			if (entity == null) throw new Exception("Justificativa não encontrada!");

			table.DeleteOnSubmit(entity);
		}
	}
}
