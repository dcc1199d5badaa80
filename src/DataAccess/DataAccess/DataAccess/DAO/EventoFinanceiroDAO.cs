/*
 * Lists, saves and looks up financial events (EventoFinanceiro) through the inherited db context.
 * A violation of the EVENTOFINANCEIRO_UK01 constraint is turned into a readable message.
 */
using Domain.entity;
using System.Collections.Generic;
using System.Linq;
using System;
using DataAccess.Context;

namespace DataAccess.DAO {
    public class EventoFinanceiroDAO : DAO<EventoFinanceiro> {
		
		public IEnumerable<EventoFinanceiro> Lista() {
		
			var eventosFinanceiros = from evento in db.GetTable<EventoFinanceiro>()
									 select evento;
			
            return eventosFinanceiros.ToList();
        }
		
		public EventoFinanceiro Salva(EventoFinanceiro evento) {

            try {               
                // An Id of 0 inserts; any other Id is attached as modified and overwrites the
                // stored row.
                if (evento.Id == 0)
                    db.GetTable<EventoFinanceiro>().InsertOnSubmit(evento);
                else
                    db.GetTable<EventoFinanceiro>().Attach(evento, true);
                db.SubmitChanges();
            }
            catch (Exception ex) {
                // The constraint name is matched case-insensitively in the database error text;
                // any other failure is rethrown unchanged.
                if (ex.Message.ToUpper().Contains("EVENTOFINANCEIRO_UK01"))
                    throw new Exception("Já existe um evento contábil com este nome!");

                throw;
            }

            return evento;
        }
		
		public EventoFinanceiro Consulta(int idEvento) {

            var evento = from evf in db.GetTable<EventoFinanceiro>().Cast<EventoFinanceiro>()
						where evf.Id == idEvento
						select evf;

            // ToList loads the matches before FirstOrDefault, which gives null when no event has
            // that Id.
            return evento.ToList().FirstOrDefault();
        }
    }
}
