/*
 * Reads, saves and deletes vehicle records through the data context's vehicle table. QueryVeiculos
 * is a deferred projection of rows into business objects, and the listing and lookup methods run
 * it. adapta copies business-object fields onto an entity for both new and existing rows. Saves
 * and deletions are only queued on the context, and a missing vehicle makes the save, the single
 * delete and the batch delete throw.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

using DataAccess.Entity;
using Domain.Vendas;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class VeiculoRepository : RepositoryBase, IVeiculoRepository
    {
        private IQueryable<VeiculoBO> QueryVeiculos
        {
            get
            {
                IQueryable<VeiculoBO> queryVeiculos = Db.GetTable<VeiculoEntity>().Select(veiculo => new VeiculoBO
                {
                    CapacidadeKg = veiculo.CapacidadeKg,
                    CapacidadeM3 = veiculo.CapacidadeM3,
                    Id = veiculo.Id,
                    IdProprietario = veiculo.IdProprietario,
                    IdUnidadeDaFederacao = veiculo.IdUnidadeDaFederacao,
                    IsAtivo = veiculo.IsAtivo,
                    IsVeiculoDeTracao = veiculo.IsVeiculoDeTracao,
                    Placa = veiculo.Placa,
                    Renavam = veiculo.Renavam,
                    Tara = veiculo.Tara,
                    TimeStamp = veiculo.TimeStamp,
                    TipoDeCarroceria = veiculo.TipoDeCarroceria,
                    TipoDeRodado = veiculo.TipoDeRodado,
                });
                return queryVeiculos;
            }
        }

        public List<VeiculoBO> ListaVeiculos()
        {
            List<VeiculoBO> lista = QueryVeiculos.ToList();
            return lista;
        }

        public VeiculoBO ConsultaVeiculo(int idVeiculo)
        {
            // When no vehicle has this Id, FirstOrDefault returns the default value instead of
            // throwing, unlike the save and delete paths.
            var veiculo = QueryVeiculos.FirstOrDefault(p => p.Id == idVeiculo);
            return veiculo;
        }

        public void SalvaVeiculo(VeiculoBO veiculo)
        {
            // An Id of 0 marks a vehicle not yet stored, so a new entity is queued for insertion.
            // Any other Id must match an existing row.
            if (veiculo.Id == 0)
            {
                VeiculoEntity entity = new VeiculoEntity();
                adapta(veiculo, entity);
                entity.PropertyChanged += veiculo.EntityChanged;
                Db.GetTable<VeiculoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // The row is loaded through the context so that the changes adapta makes are
                // tracked as an update of that row.
                VeiculoEntity entity = Db.GetTable<VeiculoEntity>().Cast<VeiculoEntity>().Where(p => p.Id == veiculo.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception(string.Format("Veículo {0} não encontrado!", veiculo.Id));
                adapta(veiculo, entity);
                entity.PropertyChanged += veiculo.EntityChanged;
            }
        }

        public void ExcluiVeiculo(int idVeiculo)
        {
            VeiculoEntity entity = Db.GetTable<VeiculoEntity>().Cast<VeiculoEntity>().Where(p => p.Id == idVeiculo).FirstOrDefault();
            if (entity == null)
                throw new Exception(string.Format("Veículo {0} não encontrado!", idVeiculo));
            Db.GetTable<VeiculoEntity>().DeleteOnSubmit(entity);
        }

        public void ExcluiVeiculos(IEnumerable<int> idsVeiculos)
        {
            var table = Db.GetTable<VeiculoEntity>();
            var lista = table.Cast<VeiculoEntity>().Where(v => idsVeiculos.Contains(v.Id)).ToList();
            // Comparing counts means any requested Id without a row aborts the whole batch before
            // anything is queued. Repeated Ids also throw, since {5, 5} matches one row and 1
            // differs from 2. An empty list deletes nothing and does not throw.
            if(lista.Count != idsVeiculos.Count())
                throw new Exception("Veículos não encontrados!");
            table.DeleteAllOnSubmit(lista);
        }

        /// <summary>
        /// Every field except Id is copied, so a new entity keeps its default Id and a loaded one
        /// keeps its own.
        /// </summary>
        private void adapta(VeiculoBO veiculo, VeiculoEntity entity)
        {
            Copia(veiculo.TimeStamp, entity.TimeStamp);
            entity.CapacidadeKg = veiculo.CapacidadeKg;
            entity.CapacidadeM3 = veiculo.CapacidadeM3;
            entity.IdProprietario = veiculo.IdProprietario;
            entity.IdUnidadeDaFederacao = veiculo.IdUnidadeDaFederacao;
            entity.IsAtivo = veiculo.IsAtivo;
            entity.IsVeiculoDeTracao = veiculo.IsVeiculoDeTracao;
            entity.Placa = veiculo.Placa;
            entity.Renavam = veiculo.Renavam;
            entity.Tara = veiculo.Tara;
            entity.TipoDeCarroceria = veiculo.TipoDeCarroceria;
            entity.TipoDeRodado = veiculo.TipoDeRodado;
        }
    }
}
