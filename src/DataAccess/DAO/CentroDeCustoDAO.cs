/*
 * Reads, validates, saves and deletes CentroDeCusto rows through one AppDataContext, taken from
 * WorkingUnit.GetDb() when the object is built, so every method on an instance shares its change
 * tracking. Lookups pass through join before returning. Salva splits on Id the same way BasicDAO's
 * Save does. Exclui turns database reference errors into Portuguese messages naming the linked
 * records.
 */
using DataAccess.Context;
using Domain.entity;
using Infra.Type;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.SqlClient;
using System.Data.SqlClient;

namespace DataAccess.DAO
{
    public partial class CentroDeCustoDAO : GenericDAO<CentroDeCusto>
    {
        private readonly AppDataContext db = WorkingUnit.GetDb();

        public List<CentroDeCusto> Lista(List<int> ids)
        {
            // ids.Contains is translated to a SQL IN list; an empty list returns no rows.
            IQueryable<CentroDeCusto> query = db.GetTable<CentroDeCusto>().Where(centro => ids.Contains(centro.Id));
            return this.join(query);
        }

        public CentroDeCusto Consulta(int id)
        {
            var query = db.GetTable<CentroDeCusto>().Cast<CentroDeCusto>().Where(centro => centro.Id == id);
            return join(query).SingleOrDefault();
        }

        public bool IsUnique(CentroDeCusto centro)
        {
            // A name counts as taken only within the same IdUnidade, and the centro's own Id is
            // excluded so re-saving it passes; for example, Nome "A", IdUnidade 2, Id 5 fails only
            // if a row with another Id has both values.
            IQueryable<CentroDeCusto> query = db.GetTable<CentroDeCusto>().Where(centroDeCusto =>
                centroDeCusto.Nome == centro.Nome && centroDeCusto.IdUnidade == centro.IdUnidade
                && centroDeCusto.Id != centro.Id);

            return !query.Any();
        }

        public bool IsLavoura(CentroDeCusto centro)
        {
            IQueryable<Lavoura> query = db.GetTable<Lavoura>().Where(lavoura => lavoura.IdCentroDeCusto == centro.Id);
            return query.Any();
        }

		public void Exclui(int id)
		{
			try
			{
			    var centro = db.GetTable<CentroDeCusto>()
					.Cast<CentroDeCusto>()
				    .Where(c => c.Id == id)
					.FirstOrDefault();
				if (centro == null)
					throw new Exception("Centro de custos não encontrado!");

				db.GetTable<CentroDeCusto>().DeleteOnSubmit(centro);
				db.SubmitChanges();
			}
			catch(Exception e)
			{
				// Matching is on the upper-cased exception text and the first match wins; any
				// other error, including the not-found exception raised above, is rethrown by
				// throw, which keeps its stack trace.
				if (e.Message.ToUpper().Contains("CENTRODECUSTOEMGRANJA"))
					throw new Exception("Há granjas vinculadas ao centro de custos!");
				else if (e.Message.ToUpper().Contains("FOLHADEPAGAMENTO"))
					throw new Exception("Há folhas de pagamento vinculadas ao centro de custos!");
                else if (e.Message.ToUpper().Contains("LAVOURA"))
                    throw new Exception("Há lavouras vinculadas ao centro de custos!");
                else if (e.Message.ToUpper().Contains("PARTIDACONTABIL"))
					throw new Exception("Há lançamentos contábeis vinculados ao centro de custos!");
				else if (e.Message.ToUpper().Contains("REQUISICAODECOMPRA"))
					throw new Exception("Há requisições de compras vinculadas ao centro de custos!");
				else if (e.Message.ToUpper().Contains("REQUISICAODEMATERIAL"))
					throw new Exception("Há requisições de materiais vinculadas ao centro de custos!");
                
                throw;
			}
		}	

		public CentroDeCusto Salva(CentroDeCusto centro)
        {
            return centro.Id == 0 ? insert(centro) : update(centro);
        }

        private CentroDeCusto insert(CentroDeCusto centro)
        {
            db.GetTable<CentroDeCusto>().InsertOnSubmit(centro);
            db.SubmitChanges();
            centro.State = State.Unchanged;
            return centro;
        }

        private CentroDeCusto update(CentroDeCusto centro)
        {
            // Attach(centro, true) marks a detached object as modified; one already tracked is
            // just submitted.
            if (!this.isAttached(centro)) db.GetTable<CentroDeCusto>().Attach(centro, true);
            db.SubmitChanges();
            centro.State = State.Unchanged;
            return centro;
        }

        private bool isAttached(CentroDeCusto centro)
        {
            return db.GetTable<CentroDeCusto>().GetOriginalEntityState(centro) != null;
        }
    }
}
