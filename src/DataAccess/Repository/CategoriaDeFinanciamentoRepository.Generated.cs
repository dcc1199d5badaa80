/*
 * Maps financing categories between their table and CategoriaDeFinanciamentoBO through the Db LINQ
 * to SQL context. Reads project rows into business objects, while saves and deletes only queue
 * changes, which reach the database when SubmitChanges is called on that context.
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
	public class CategoriaDeFinanciamentoRepository : RepositoryBase, Domain.interfaces.ICategoriaDeFinanciamentoRepository
	{
		/// <summary>
		/// Deferred query whose projection is translated into SQL, so a filter such as
		/// ConsultaCategoria's runs in the database; returns null when no row matches.
		/// </summary>
		private IQueryable<Domain.Financeiro.CategoriaDeFinanciamentoBO> QueryCategorias {
			get {
				Table<CategoriaDeFinanciamentoEntity> table = Db.GetTable<CategoriaDeFinanciamentoEntity>();

				var query = from categoria in table
							select new Domain.Financeiro.CategoriaDeFinanciamentoBO { 
								Id = categoria.Id,
								Nome = categoria.Nome,
								TimeStamp = categoria.TimeStamp
							};

				return query;
			}
		}

		public Domain.Financeiro.CategoriaDeFinanciamentoBO ConsultaCategoria(int idCategoria) {
			return QueryCategorias.FirstOrDefault(a => a.Id == idCategoria);
		}

		/// <summary>
		/// An Id of 0 marks a new category to insert; any other Id must match an existing row, or
		/// an exception is thrown.
		/// </summary>
		public void SalvaCategoria(Domain.Financeiro.CategoriaDeFinanciamentoBO categoria) {
			void PreencheEntity(CategoriaDeFinanciamentoEntity entity) {
				entity.Nome = categoria.Nome;
				// The timestamp is handed to Copia together with the entity's own timestamp
				// instead of being assigned like Nome.
				Copia(categoria.TimeStamp, entity.TimeStamp);
			}

			if (categoria.Id == 0) {
				CategoriaDeFinanciamentoEntity entity = new CategoriaDeFinanciamentoEntity();
				PreencheEntity(entity);
				// Subscribing lets the business object's EntityChanged handler react to later
				// changes in the entity's properties.
				entity.PropertyChanged += new PropertyChangedEventHandler(categoria.EntityChanged);
				
				Db.GetTable<CategoriaDeFinanciamentoEntity>().InsertOnSubmit(entity);
			} else {
				CategoriaDeFinanciamentoEntity entity = Db.GetTable<CategoriaDeFinanciamentoEntity>().Cast<CategoriaDeFinanciamentoEntity>().Where(c => c.Id == categoria.Id).FirstOrDefault();
				if (entity == null) throw new Exception("Categoria não encontrada!");
				PreencheEntity(entity);
				entity.PropertyChanged += new PropertyChangedEventHandler(categoria.EntityChanged);
			}
		}

		public void ExcluiCategoria(int idCategoria) {
			CategoriaDeFinanciamentoEntity entity = Db.GetTable<CategoriaDeFinanciamentoEntity>().Cast<CategoriaDeFinanciamentoEntity>().Where(c => c.Id == idCategoria).FirstOrDefault();
			if (entity == null) throw new Exception("Categoria não encontrada!");

			Db.GetTable<CategoriaDeFinanciamentoEntity>().DeleteOnSubmit(entity);
		}
	}
}
