/*
 * Lists, looks up and saves default invoices (FaturaPadrao). Both reads hand their query to
 * montaFaturasPadrao. Saving inserts when Id is zero and otherwise attaches the object as
 * modified, and a FATURAPADRAO_UK01 violation is reported as a duplicate name.
 */
using Domain.entity;
using System.Collections.Generic;
using System.Linq;
using System;
using DataAccess.Context;

namespace DataAccess.DAO {
    public partial class FaturaPadraoDAO : DAO<FaturaPadrao> {

        public List<FaturaPadrao> Lista() {

            // Ordering by Nome happens in the query before montaFaturasPadrao receives it.
            var grupos = from grupo in db.GetTable<FaturaPadrao>()
                         orderby grupo.Nome
                         select grupo;

            return montaFaturasPadrao(grupos);
        }

        public FaturaPadrao Salva(FaturaPadrao grupo) {

            try {
                if (grupo.Id == 0)
                    db.GetTable<FaturaPadrao>().InsertOnSubmit(grupo);
                else
                    db.GetTable<FaturaPadrao>().Attach(grupo, true);
                db.SubmitChanges();
            }
            catch (Exception ex) {
                // The constraint name is matched after uppercasing the error text; other errors
                // are rethrown as they are.
                if (ex.Message.ToUpper().Contains("FATURAPADRAO_UK01")) {
                    throw new Exception("Já existe uma fatura padrão com este nome no sistema!");
                }
                throw;
            }

            return grupo;
        }

        public FaturaPadrao Consulta(int idGrupo) {

            var grupo = from fatura in db.GetTable<FaturaPadrao>()
                        where fatura.Id == idGrupo
                        select fatura;

            // FirstOrDefault gives null when no invoice has that Id.
            return montaFaturasPadrao(grupo).FirstOrDefault();
        }
    }
}
