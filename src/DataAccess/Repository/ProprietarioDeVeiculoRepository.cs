/*
 * Reads and changes vehicle owners through the data context's ProprietarioDeVeiculoEntity table,
 * which holds one row per owner. Reads go through one shared projection that turns entity rows
 * into ProprietarioDeVeiculoBO objects. Saving and deleting only stage an insert, an update or a
 * delete on the context's tables; they take effect when the context's changes are submitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;

using Domain.Vendas;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class ProprietarioDeVeiculoRepository : RepositoryBase, IProprietarioDeVeiculoRepository
    {
        /// <summary>
        /// Deferred query: each access builds a new IQueryable, and the database is only hit when a
        /// caller enumerates it, for example with ToList or FirstOrDefault.
        /// </summary>
        private IQueryable<ProprietarioDeVeiculoBO> QueryProprietarios
        {
            get
            {
                var query = from proprietario in Db.GetTable<ProprietarioDeVeiculoEntity>()
                             select new ProprietarioDeVeiculoBO
                                               {
                                                   Cnpj = proprietario.Cnpj,
                                                   Cpf = proprietario.Cpf,
                                                   Id = proprietario.Id,
                                                   IdFornecedor = proprietario.IdFornecedor,
                                                   IdUnidadeDaFederacao = proprietario.IdUnidadeDaFederacao,
                                                   InscricaoEstadual = proprietario.InscricaoEstadual,
                                                   IsAtivo = proprietario.IsAtivo,
                                                   Natureza = proprietario.Natureza,
                                                   Nome = proprietario.Nome,
                                                   Rntrc = proprietario.Rntrc,
                                                   TimeStamp = proprietario.TimeStamp,
                                                   TipoDeProprietario = proprietario.TipoDeProprietario,
                                               };

                return query;
            }
        }

        // Métodos Interface
        public List<ProprietarioDeVeiculoBO> ListaProprietarios()
        {
            return QueryProprietarios.ToList();
        }

        public ProprietarioDeVeiculoBO ConsultaProprietario(int idProprietario)
        {
            // Returns null when no owner has this Id, rather than throwing.
            return QueryProprietarios.FirstOrDefault(p => p.Id == idProprietario);
        }

        public void SalvaProprietario(ProprietarioDeVeiculoBO proprietario)
        {
            // An Id of 0 marks an owner that is not stored yet, so it is queued for insert; any
            // other Id must match an existing row.
            if (proprietario.Id == 0)
            {
                var entity = new ProprietarioDeVeiculoEntity();
                // MapToEntity is the local function declared below and reads the captured
                // proprietario argument, so on insert it also copies the Id of 0 onto the new
                // entity.
                MapToEntity(entity);
                // Attaches the BO's EntityChanged handler, so the BO is told of later property
                // changes on the entity.
                entity.PropertyChanged += proprietario.EntityChanged;
                Db.GetTable<ProprietarioDeVeiculoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ProprietarioDeVeiculoEntity>()
                           .Cast<ProprietarioDeVeiculoEntity>()
                           .Where(p => p.Id == proprietario.Id)
                           .FirstOrDefault();

                // An update for an Id with no row fails here, before anything is staged.
                if (entity == null)
                    throw new Exception(string.Format("Proprietário de veículo {0} não encontrado!", proprietario.Id));

                MapToEntity(entity);
                entity.PropertyChanged += proprietario.EntityChanged;
            }

            // Mapeia BO para entity
            void MapToEntity(ProprietarioDeVeiculoEntity entity)
            {
                entity.Id = proprietario.Id;
                entity.Cnpj = proprietario.Cnpj;
                entity.Cpf = proprietario.Cpf;
                entity.IdFornecedor = proprietario.IdFornecedor;
                entity.IdUnidadeDaFederacao = proprietario.IdUnidadeDaFederacao;
                entity.InscricaoEstadual = proprietario.InscricaoEstadual;
                entity.IsAtivo = proprietario.IsAtivo;
                entity.Natureza = proprietario.Natureza;
                entity.Nome = proprietario.Nome;
                entity.Rntrc = proprietario.Rntrc;
                entity.TipoDeProprietario = proprietario.TipoDeProprietario;

                Copia(proprietario.TimeStamp, entity.TimeStamp);
            }
        }

        public void ExcluiProprietario(int idProprietario)
        {
            var entity = Db.GetTable<ProprietarioDeVeiculoEntity>()
                           .Cast<ProprietarioDeVeiculoEntity>()
                           .Where(p => p.Id == idProprietario)
                           .FirstOrDefault();

            // Deleting an unknown Id throws instead of doing nothing.
            if (entity == null)
                throw new Exception(string.Format("Proprietário de veículo {0} não encontrado!", idProprietario));

            Db.GetTable<ProprietarioDeVeiculoEntity>().DeleteOnSubmit(entity);
        }

        public void ExcluiProprietarios(IEnumerable<int> idsProprietarios)
        {
            var table = Db.GetTable<ProprietarioDeVeiculoEntity>();

            // Contains on the id sequence becomes a single query that matches every listed Id at
            // once.
            var entity = table.Cast<ProprietarioDeVeiculoEntity>()
                              .Where(p => idsProprietarios.Contains(p.Id))
                              .ToList();

            // The check counts the input and not distinct ids, so {5, 5} finds one row against a
            // count of 2 and throws, while an empty list passes and deletes nothing.
            int qde = idsProprietarios.Count();
            if (entity.Count != qde)
                throw new Exception("Proprietários não encontrados!");

            // Stages all matched rows for deletion together, and only after every id has been
            // found.
            table.DeleteAllOnSubmit<ProprietarioDeVeiculoEntity>(entity);
        }
    }
}
