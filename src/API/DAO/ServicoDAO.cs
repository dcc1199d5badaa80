/*
 * Lists, looks up and saves services. Both reads pass their query through join, which left-joins
 * each service to its unit of measure and copies the unit's abbreviation onto the service. Salva
 * inserts when Id is 0 and otherwise attaches the service as modified for an update. A unique-name
 * violation becomes a readable message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.queryHelper;
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.DAO
{
    public class ServicoDAO : DAO<Servico>
    {
        public List<Servico> Lista()
        {
            var servicos = (db.GetTable<Servico>().Cast<Servico>().Select(servico => servico));
            return this.join(servicos);
        }

        public Servico Consulta(int idServico)
        {
            var servicos = (db.GetTable<Servico>().Cast<Servico>().Where(servico => servico.Id == idServico));
            // FirstOrDefault runs on the already built list and returns null when no service has
            // this id.
            return this.join(servicos).FirstOrDefault();
        }

        public Servico Salva(Servico servico)
        {
            try
            {
                if (servico.Id == 0)
                    db.GetTable<Servico>().InsertOnSubmit(servico);
                else
                    db.GetTable<Servico>().Attach(servico, true);

                db.SubmitChanges();
            }
            catch (Exception e)
            {
                // ToUpper makes the match on the constraint name case-insensitive. Any other
                // failure is rethrown unchanged.
                if (e.Message.ToUpper().Contains("SERVICO_UK01"))
                    throw new Exception("Já existe um serviço com o mesmo nome!");
                else throw;
            }
            
            return servico;
        }

        private List<Servico> join(IQueryable<Servico> servicos)
        {
            // The into/DefaultIfEmpty pair makes this a left outer join, so a service with no
            // matching unit still appears, with unidade null.
            var joinServicoMoeda =
                from servico in servicos
                join unidade in db.GetTable<UnidadeDeMedidaEntity>() on servico.IdUnidadeDeMedida equals unidade.Id into unidades
                from unidade in unidades.DefaultIfEmpty()

                select new { servico, unidade };

            var servicosComMoeda = new List<Servico>();

            // Enumerating here runs the query once and fills the list in the order the rows come
            // back.
            foreach (var join in joinServicoMoeda)
            {
                // A service without a unit gets an empty abbreviation rather than null.
                join.servico.AbreviaturaDaUnidadeDeMedida = join.unidade == null ? string.Empty : join.unidade.Abreviatura;
                servicosComMoeda.Add(join.servico);
            }

            return servicosComMoeda;
        }
    }
}
