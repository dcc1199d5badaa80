/*
 * Lists ClienteObrigacao rows, either all of them or those for one IdObrigacao, through join. It
 * also saves a batch, acting on each entity's State flag, in one SubmitChanges call.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using DataAccess.Context;
using Infra.Type;

namespace DataAccess.DAO
{
    public partial class ClienteObrigacaoDAO : DAO<ClienteObrigacao>
    {
        public List<ClienteObrigacao> Lista()
        {
            IQueryable<ClienteObrigacao> query = db.GetTable<ClienteObrigacao>().Select(clienteObrigacao => clienteObrigacao);
            return this.join(query);
        }

        public List<ClienteObrigacao> Lista(int idObrigacao)
        {
            IQueryable<ClienteObrigacao> query = db.GetTable<ClienteObrigacao>().Where(clienteObrigacao => clienteObrigacao.IdObrigacao == idObrigacao);
            return this.join(query);
        }

        public void Salva(IEnumerable<ClienteObrigacao> clientes, int idObrigacao)
        {                   
            foreach(ClienteObrigacao entity in clientes)
            {
                // Unchanged rows are skipped, and so are deleted rows with Id 0, which were never
                // stored; stored deleted rows are attached before DeleteOnSubmit, which needs a
                // tracked object.
                if (entity.State == State.Unchanged) continue;

                if (entity.State == State.Deleted && entity.Id == 0) continue;

                else if (entity.State == State.Deleted)
                {
                    attach(entity);
                    db.GetTable<ClienteObrigacao>().DeleteOnSubmit(entity);
                }

                else if (entity.State == State.Added && entity.Id == 0)
                {
                    // Only new rows receive the idObrigacao argument; every other State, including
                    // Added with a nonzero Id, falls to attach.
                    entity.IdObrigacao = idObrigacao;
                    db.GetTable<ClienteObrigacao>().InsertOnSubmit(entity);
                }
            
                else attach(entity);
            }            
            db.SubmitChanges();
        }
    }
}
