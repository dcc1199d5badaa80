/*
 * Lists, looks up and saves obligations through the inherited db context. On save, a violation of
 * the unique name key is turned into a readable message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public class ObrigacaoDAO : DAO<Obrigacao>
    {
        public List<Obrigacao> Lista()
        {
            var query = db.GetTable<Obrigacao>().Cast<Obrigacao>().OrderBy(obrigacao => obrigacao.Nome);

            return query.ToList();
        }

        public List<String> ListaTipos()
        {
            // Null and empty types are skipped, then duplicates removed and the rest sorted; for
            // example, stored types "B", "A", "B" and "" give ["A", "B"].
            var query = from obrigacao in db.GetTable<Obrigacao>().Where(obrigacao => obrigacao.Tipo != null && obrigacao.Tipo.Length > 0)
                        select obrigacao.Tipo;

            return query.Distinct().OrderBy(o => o).ToList();
        }

        public Obrigacao Consulta(int idObrigacao)
        {
            var query = db.GetTable<Obrigacao>().Cast<Obrigacao>().Where(obrigacao => obrigacao.Id == idObrigacao);

            return query.FirstOrDefault();
        }

        public Obrigacao Salva(Obrigacao obrigacao)
        {
            try
            {
                // An Id of 0 marks a new record to insert, and any other Id is attached as
                // modified so its values are written back on submit.
                if (obrigacao.Id == 0)
                    db.GetTable<Obrigacao>().InsertOnSubmit(obrigacao);
                else
                    db.GetTable<Obrigacao>().Attach(obrigacao, true);

                db.SubmitChanges();
            }
            catch (Exception e)
            {
                // The constraint name is matched anywhere in the upper-cased message, and any
                // other error is rethrown with a bare throw, which keeps its stack trace.
                if (e.Message.ToUpper().Contains("OBRIGACAO_UK01"))
                    throw new Exception("Já existe uma obrigação com o mesmo nome!");
                else
                    throw;
            }

            return obrigacao;
        }
    }
}
