/*
 * Manages farms (Fazenda) through the context returned by WorkingUnit.GetDb, which each method
 * fetches at its start. The reads list all farms, a company's farms, one farm by Id, or active
 * farms as Id/Nome proxies sorted by name. Salva and Exclui submit their changes at once and turn
 * unique-key or foreign-key database errors into messages meant for the user.
 */
using DataAccess.Context;
using DataTransfer.Proxy;
using Domain.entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.DAO {

    public class FazendaDAO : GenericDAO<Fazenda> {

        public List<Fazenda> Lista() {
            var db = WorkingUnit.GetDb();
            var fazendas = from fazenda in db.Fazendas
                           select fazenda;
            return fazendas.ToList();
        }

        public List<Fazenda> Lista(int idEmpresa) {
            var db = WorkingUnit.GetDb();
            var fazendas = from fazenda in db.Fazendas
                        where fazenda.IdEmpresa == idEmpresa
                        select fazenda;
            return fazendas.ToList();
        }

        public Fazenda Consulta(int idFazenda) {

            var db = WorkingUnit.GetDb();
            var fazendas = from fazenda in db.Fazendas
                           where fazenda.Id == idFazenda
                           select fazenda;

            // Null when no farm has that Id.
            return fazendas.FirstOrDefault();
		}

		public Fazenda Salva(Fazenda fazenda) {

            try {
                var db = WorkingUnit.GetDb();
                var table = db.GetTable<Fazenda>();

                // Id 0 inserts. An existing farm is attached as modified only when IsAttached
                // returns false; a farm already attached is saved through the context's own change
                // tracking.
                if (fazenda.Id == 0)
                    table.InsertOnSubmit(fazenda);
                else if (!IsAttached(fazenda))
                    table.Attach(fazenda, true);

                db.SubmitChanges();

                return fazenda;
            }
            catch (Exception e) {

                // Any error text containing _UK after uppercasing is reported as a duplicate farm,
                // whichever unique key failed.
                if (e.Message.ToUpper().Contains("_UK"))
                    throw new Exception("Fazenda já cadastrada!");

                throw;
            }
        }

        public void Exclui(int idFazenda) {

            try {
                var db = WorkingUnit.GetDb();
                // Consulta returns null when no farm has this Id.
                var fazenda = Consulta(idFazenda);
                db.GetTable<Fazenda>().DeleteOnSubmit(fazenda);
                db.SubmitChanges();
            }
            catch (Exception e) {
                // A foreign-key failure means other records still reference the farm, so the user
                // is told to deactivate it instead.
                if (e.Message.ToUpper().Contains("_FK"))
                    throw new Exception("Fazenda possui lançamentos. Utilize a opção inativar!");

                throw;
            }            
        }

        public List<FazendaProxy> ListaFazendasAtivas() {
            var db = WorkingUnit.GetDb();
            var fazendas = from f in db.Fazendas
                           where f.Ativa == 1
                           orderby f.Nome
                           select new FazendaProxy() {
                               Id = f.Id,
                               Nome = f.Nome
                           };

            return fazendas.ToList();
        }

    }
}
