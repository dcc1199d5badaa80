/*
 * Keeps numbering counters per company, note type and series, recording the last note, RPS and RPS
 * batch numbers. Consulta finds the counter for one key through QueryControles. Salva writes a
 * business object back, inserting it when its Id is 0 and otherwise updating the row loaded by Id.
 */
using DataAccess.Context;using DataAccess.Entity;using Domain.interfaces;using Domain.Servicos;using System;using System.Collections.Generic;using System.Data.Linq;using System.Linq;using System.Text;
using Constants;
namespace DataAccess.Repository
{    public class ControleNotasFiscaisRepository : RepositoryBase, IControleNotasFiscaisRepository    {        public IQueryable<ControleNotasFiscaisBO> QueryControles        {
            get
            {
                // Projection stays an IQueryable, so Consulta's filter is translated into the
                // database query.
                return this.Db.GetTable<ControleNotasFiscaisEntity>().Select<ControleNotasFiscaisEntity, ControleNotasFiscaisBO>(controle => new ControleNotasFiscaisBO() { Id = controle.Id, IdEmpresa = controle.IdEmpresa, NumeroDaUltimaNota = controle.NumeroDaUltimaNota, NumeroDoUltimoLoteDeRPS = controle.NumeroDoUltimoLoteDeRPS, NumeroDoUltimoRPS = controle.NumeroDoUltimoRPS, Serie = controle.Serie, TimeStamp = controle.TimeStamp, TipoDeNota = controle.TipoDeNota });
            }
        }
        public ControleNotasFiscaisBO Consulta(int idEmpresa, string tipoDeNota, string serie)        {
            var listaFiltrada = from controle in QueryControles
                               where controle.IdEmpresa == idEmpresa
                               && controle.TipoDeNota == tipoDeNota
                               && controle.Serie == serie
                               select controle;

            // Returns null when no counter matches. Since there is no ordering, if several rows
            // share the key, which one is returned is not fixed.
            return listaFiltrada.FirstOrDefault();

        }
        public void Salva(ControleNotasFiscaisBO controle)        {
            // One delegate fills both new and loaded entities, so both paths copy the same fields.
            // Id is not among them, so a loaded row's key is never altered.
            Action<ControleNotasFiscaisEntity> action = delegate (ControleNotasFiscaisEntity entity) {
                Copia(controle.TimeStamp, entity.TimeStamp);

                entity.IdEmpresa = controle.IdEmpresa;
                entity.NumeroDaUltimaNota = controle.NumeroDaUltimaNota;
                entity.NumeroDoUltimoLoteDeRPS = controle.NumeroDoUltimoLoteDeRPS;
                entity.NumeroDoUltimoRPS = controle.NumeroDoUltimoRPS;
                entity.Serie = controle.Serie;
                entity.TipoDeNota = controle.TipoDeNota;
            };
            if (controle.Id == 0)            {
                var entity = new ControleNotasFiscaisEntity();
                action(entity);
                // Attached after the fields are set, so those assignments are not reported back to
                // the object.
                entity.PropertyChanged += controle.EntityChanged;
                Db.GetTable<ControleNotasFiscaisEntity>().InsertOnSubmit(entity);
            }            else            {
                var entity = (from c in Db.GetTable<ControleNotasFiscaisEntity>().Cast<ControleNotasFiscaisEntity>()
                               where c.Id == controle.Id
                               select c).FirstOrDefault();
                // The message names type, series and company rather than the Id that was searched
                // for.
                if (entity == null) throw new Exception(string.Format("Controle de {0}, série {1} da empresa {2} não encontrado!", controle.TipoDeNota, controle.Serie, controle.IdEmpresa));

                action(entity);
                entity.PropertyChanged += controle.EntityChanged;
            }
        }
    }
}
