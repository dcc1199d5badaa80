/*
 * Reads and writes client-obligation assignments, mapping ClienteObrigacao rows to
 * AtribuicaoDeObrigacaoBO objects. Both Lista overloads filter one shared projection query. Salva
 * either queues a new row for insert or updates the loaded row in place, copying fields through
 * adapta. Nothing here submits changes, so callers must commit through the data context afterwards
 * for Salva to take effect.
 */
using Domain.entity;
using Domain.interfaces;
using Domain.Obrigacoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class AtribuicaoDeObrigacaoRepository : RepositoryBase, IAtribuicaoDeObrigacaoRepository
    {
        /// <summary>
        /// Every read starts from this projection. Only the columns listed here are filled on the
        /// returned BOs, and the query runs only when it is enumerated.
        /// </summary>
        private IQueryable<AtribuicaoDeObrigacaoBO> QueryObrigacoes
        {
            get
            {
                return Db.GetTable<ClienteObrigacao>()
                    .Select(atribuicao => new AtribuicaoDeObrigacaoBO()
                    {
                        AnoInicial = atribuicao.AnoInicial,
                        Dia = atribuicao.Dia,
                        Email = atribuicao.Email,
                        Id = atribuicao.Id,
                        IdCliente = atribuicao.IdCliente,
                        IdObrigacao = atribuicao.IdObrigacao,
                        IdUsuario = atribuicao.IdUsuario,
                        MesInicial = atribuicao.MesInicial,
                        TimeStamp = atribuicao.TimeStamp
                    });
            }
        }

        /// <summary>
        /// Returns the assignments whose Id is in ids. An empty ids gives an empty list, and ids
        /// that are not found are simply absent from the result.
        /// </summary>
        public List<AtribuicaoDeObrigacaoBO> Lista(IEnumerable<int> ids)
        {
            return QueryObrigacoes
                .Where(a => ids.Contains(a.Id))
                .ToList();
        }

        public List<AtribuicaoDeObrigacaoBO> Lista(IEnumerable<int> idsObrigacoes, IEnumerable<int> idsClientes)
        {
            var query = QueryObrigacoes;
            // The two Where calls combine as AND: a row must match both an obligation and a client
            // in the lists, so an empty list on either side returns nothing.
            query = query.Where(a => idsObrigacoes.Contains(a.IdObrigacao));
            query = query.Where(a => idsClientes.Contains(a.IdCliente));
            return query.ToList();
        }

        public void Salva(AtribuicaoDeObrigacaoBO atribuicao)
        {
            // Id 0 marks an assignment that is not stored yet. Any other Id must already exist, or
            // an exception is thrown.
            if (atribuicao.Id == 0)
            {
                var entity = new ClienteObrigacao();
                adapta(atribuicao, entity);
                // Subscribing lets the BO's EntityChanged handler see the property changes the
                // entity raises later.
                entity.PropertyChanged += atribuicao.EntityChanged;
                Db.GetTable<ClienteObrigacao>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ClienteObrigacao>().Cast<ClienteObrigacao>().Where(a => a.Id == atribuicao.Id).FirstOrDefault();

                if (entity == null) throw new Exception("Atribuição não encontrada!");

                adapta(atribuicao, entity);
                entity.PropertyChanged += atribuicao.EntityChanged;
            }

        }

        /// <summary>
        /// Id is not copied, so the entity keeps its own key.
        /// </summary>
        private void adapta(AtribuicaoDeObrigacaoBO bo, ClienteObrigacao entity)
        {
            entity.AnoInicial = bo.AnoInicial;
            entity.Dia = bo.Dia;
            entity.Email = bo.Email;
            entity.IdCliente = bo.IdCliente;
            entity.IdObrigacao = bo.IdObrigacao;
            entity.IdUsuario = bo.IdUsuario;
            entity.MesInicial = bo.MesInicial;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
