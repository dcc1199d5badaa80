/*
 * Saves and deletes budgets (OrcamentoBO) by queuing inserts, updates and deletes on the Db tables
 * inherited from RepositoryBase; the queued changes reach the database only when the context's
 * changes are submitted. SalvaOrcamento writes the header first, then the budget lines (verbas),
 * then the company, business-unit and cost-centre links. Each child step loads the rows stored
 * under orcamento.Id, keeps the ones still listed, queues new ones and deletes the rest. The
 * adapta overloads copy values into entities and hook PropertyChanged handlers between entities
 * and business objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        #region IOrcamentoRepository Members

        /// <summary>
        /// The header goes first because salvaOrcamento fills Numero and Versao. The child steps
        /// read orcamento.Id as it stands, so for a new budget they look up and stamp Id 0.
        /// </summary>
        public void SalvaOrcamento(OrcamentoBO orcamento)
        {
            salvaOrcamento(orcamento);
            salvaVerbas(orcamento);
            salvaRelacaoOrcamentoEmpresa(orcamento);
            salvaRelacaoOrcamentoUnidadeDeNegocio(orcamento);
            salvaRelacaoOrcamentoCentroDeCusto(orcamento);
        }

        public void ExcluiOrcamento(int idOrcamento)
        {
            // Only the header row is queued for deletion. Verbas and link rows are not touched by
            // this method. A missing id throws before anything is queued.
            OrcamentoEntity orcamentoEntity = Db.GetTable<OrcamentoEntity>().Cast<OrcamentoEntity>().Where(o => o.Id == idOrcamento).FirstOrDefault();

            if (orcamentoEntity == null)
                throw new Exception(String.Format("Orçamento {0} não encontrado!", idOrcamento));

            Db.GetTable<OrcamentoEntity>().DeleteOnSubmit(orcamentoEntity);
        }

        #endregion

        private void salvaOrcamento(OrcamentoBO orcamento)
        {
            OrcamentoEntity orcamentoEntity;

            // Id 0 marks a new budget. Numero 0 starts a new number at version 1. A given Numero
            // with Versao 0 gets the next version: if number 7 already has versions 1 and 2, it
            // gets Versao 3. If both are set, they are used as given.
            if (orcamento.Id == 0)
            {
                if (orcamento.Numero == 0)
                {
                    orcamento.Numero = obtemProximoNumero();
                    orcamento.Versao = 1;
                }
                else if (orcamento.Versao == 0)
                {
                    orcamento.Versao = obtemProximaVersao(orcamento.Numero);
                }

                orcamentoEntity = new OrcamentoEntity();

                adapta(orcamento, orcamentoEntity);

                Db.GetTable<OrcamentoEntity>().InsertOnSubmit(orcamentoEntity);
            }
            else
            {
                // An existing budget must already be stored. Its tracked entity is overwritten in
                // place, so the change is picked up on submit without an explicit update call.
                orcamentoEntity = Db.GetTable<OrcamentoEntity>().Cast<OrcamentoEntity>().Where(o => o.Id == orcamento.Id).FirstOrDefault();

                if (orcamentoEntity == null)
                    throw new Exception(String.Format("Orçamento {0} não encontrado!", orcamento.Id));

                adapta(orcamento, orcamentoEntity);
            }
        }

        private void salvaVerbas(OrcamentoBO orcamento)
        {
            List<OrcamentoBO.Verba> verbas = orcamento.Verbas.Where(v => v.IdConta > 0 && v.ValorTotal != 0M).OrderBy(v => v.Id).ToList();
            Dictionary<int, VerbaDeOrcamentoEntity> verbasEntities = Db.GetTable<VerbaDeOrcamentoEntity>().Where(e => e.IdOrcamento == orcamento.Id).ToDictionary(e => e.Id);
            List<VerbaDeOrcamentoEntity> verbasEntitiesToSave = new List<VerbaDeOrcamentoEntity>();

            foreach (var verba in verbas)
            {
                verba.IdOrcamento = orcamento.Id;
                VerbaDeOrcamentoEntity verbaDeOrcamentoEntity;

                if (verbasEntities.ContainsKey(verba.Id))
                {
                    verbaDeOrcamentoEntity = verbasEntities[verba.Id];
                    // Removing each matched row leaves only stored rows that no longer appear in
                    // the budget. These are the rows handed to DeleteAllOnSubmit.
                    verbasEntities.Remove(verba.Id);
                }
                else
                {
                    verbaDeOrcamentoEntity = new VerbaDeOrcamentoEntity();
                    Db.GetTable<VerbaDeOrcamentoEntity>().InsertOnSubmit(verbaDeOrcamentoEntity);
                }

                adapta(verba, verbaDeOrcamentoEntity);
                verbasEntitiesToSave.Add(verbaDeOrcamentoEntity);
            }

            if (verbasEntities.Count > 0)
                Db.GetTable<VerbaDeOrcamentoEntity>().DeleteAllOnSubmit(verbasEntities.Values);
        }

        private void salvaRelacaoOrcamentoEmpresa(OrcamentoBO orcamento)
        {
            // Stored links are keyed by company id, so membership checks are dictionary lookups.
            // ToDictionary throws ArgumentException if two stored rows share an IdEmpresa.
            Dictionary<int, RelacaoOrcamentoEmpresaEntity> relacoesEntities = Db.GetTable<RelacaoOrcamentoEmpresaEntity>()
                                                                                .Where(r => r.IdOrcamento == orcamento.Id)
                                                                                .ToDictionary(r => r.IdEmpresa);
            foreach (var id in orcamento.IdsEmpresas)
            {
                if (!relacoesEntities.ContainsKey(id))
                {
                    // The new link gets only IdEmpresa here. It is subscribed to the budget's
                    // PropertyChanged through OrcamentoBOChanged, and IdOrcamento is not assigned
                    // in this method.
                    RelacaoOrcamentoEmpresaEntity entity = new RelacaoOrcamentoEmpresaEntity();
                    entity.IdEmpresa = id;

                    ((BasicBO)orcamento).PropertyChanged += entity.OrcamentoBOChanged;
                    
                    Db.GetTable<RelacaoOrcamentoEmpresaEntity>().InsertOnSubmit(entity);
                }
            }

            // A repeated id in IdsEmpresas makes this ToDictionary throw. By then the loop above
            // has already queued one insert for each occurrence.
            Dictionary<int, int> empresasOrcamento = orcamento.IdsEmpresas.ToDictionary(id => id);

            foreach (var entity in relacoesEntities.Values)
            {
                if (empresasOrcamento.ContainsKey(entity.IdEmpresa))
                    continue;
                
                Db.GetTable<RelacaoOrcamentoEmpresaEntity>().DeleteOnSubmit(entity);
            }
        }

        private void salvaRelacaoOrcamentoUnidadeDeNegocio(OrcamentoBO orcamento)
        {
            // Same diff as the company links, keyed by IdUnidade over IdsUnidadesDeNegocio.
            Dictionary<int, RelacaoOrcamentoUnidadeDeNegocioEntity> relacoesEntities = Db.GetTable<RelacaoOrcamentoUnidadeDeNegocioEntity>()
                                                                                         .Where(r => r.IdOrcamento == orcamento.Id)
                                                                                         .ToDictionary(r => r.IdUnidade);
            foreach (var id in orcamento.IdsUnidadesDeNegocio)
            {
                if (!relacoesEntities.ContainsKey(id))
                {
                    RelacaoOrcamentoUnidadeDeNegocioEntity entity = new RelacaoOrcamentoUnidadeDeNegocioEntity();
                    entity.IdUnidade = id;

                    ((BasicBO)orcamento).PropertyChanged += entity.OrcamentoBOChanged;

                    Db.GetTable<RelacaoOrcamentoUnidadeDeNegocioEntity>().InsertOnSubmit(entity);
                }
            }

            Dictionary<int, int> unidadesOrcamento = orcamento.IdsUnidadesDeNegocio.ToDictionary(id => id);

            foreach (var entity in relacoesEntities.Values)
            {
                if (unidadesOrcamento.ContainsKey(entity.IdUnidade))
                    continue;

                Db.GetTable<RelacaoOrcamentoUnidadeDeNegocioEntity>().DeleteOnSubmit(entity);
            }
        }

        private void salvaRelacaoOrcamentoCentroDeCusto(OrcamentoBO orcamento)
        {
            // Same diff again, keyed by IdCentro over IdsCentrosDeCustos.
            Dictionary<int, RelacaoOrcamentoCentroDeCustoEntity> relacoesEntities = Db.GetTable<RelacaoOrcamentoCentroDeCustoEntity>()
                                                                                       .Where(r => r.IdOrcamento == orcamento.Id)
                                                                                       .ToDictionary(r => r.IdCentro);
            foreach (var id in orcamento.IdsCentrosDeCustos)
            {
                if (!relacoesEntities.ContainsKey(id))
                {
                    RelacaoOrcamentoCentroDeCustoEntity entity = new RelacaoOrcamentoCentroDeCustoEntity();
                    entity.IdCentro = id;

                    ((BasicBO)orcamento).PropertyChanged += entity.OrcamentoBOChanged;

                    Db.GetTable<RelacaoOrcamentoCentroDeCustoEntity>().InsertOnSubmit(entity);
                }
            }

            Dictionary<int, int> centrosDeCustoOrcamento = orcamento.IdsCentrosDeCustos.ToDictionary(id => id);

            foreach (var entity in relacoesEntities.Values)
            {
                if (centrosDeCustoOrcamento.ContainsKey(entity.IdCentro))
                    continue;

                Db.GetTable<RelacaoOrcamentoCentroDeCustoEntity>().DeleteOnSubmit(entity);
            }
        }

        /// <summary>
        /// Id is copied too, so a new budget's entity starts with Id 0. Each call adds another
        /// EntityChanged subscription. Calling it twice on the same pair runs the handler twice per
        /// change.
        /// </summary>
        public void adapta(OrcamentoBO orcamento, OrcamentoEntity entity)
        {
            Copia(orcamento.TimeStamp, entity.TimeStamp);

            entity.Abrangencia = orcamento.Abrangencia;
            entity.Numero = orcamento.Numero;
            entity.Versao = orcamento.Versao;
            entity.DataFinal = orcamento.DataFinal;
            entity.DataInicial = orcamento.DataInicial;
            entity.Titulo = orcamento.Titulo;
            entity.Id = orcamento.Id;

            entity.PropertyChanged += orcamento.EntityChanged;
        }

        /// <summary>
        /// The twelve Valor fields are copied one to one. Handlers are wired in both directions:
        /// entity changes reach verba.EntityChanged, and verba changes reach entity.BOChanged.
        /// </summary>
        public void adapta(OrcamentoBO.Verba verba, VerbaDeOrcamentoEntity entity)
        {
            Copia(verba.TimeStamp, entity.TimeStamp);

            entity.Id = verba.Id;
            entity.IdConta = verba.IdConta;
            entity.IdOrcamento = verba.IdOrcamento;

            entity.Valor01 = verba.Valor01;
            entity.Valor02 = verba.Valor02;
            entity.Valor03 = verba.Valor03;
            entity.Valor04 = verba.Valor04;
            entity.Valor05 = verba.Valor05;
            entity.Valor06 = verba.Valor06;
            entity.Valor07 = verba.Valor07;
            entity.Valor08 = verba.Valor08;
            entity.Valor09 = verba.Valor09;
            entity.Valor10 = verba.Valor10;
            entity.Valor11 = verba.Valor11;
            entity.Valor12 = verba.Valor12;

            entity.PropertyChanged += verba.EntityChanged;
            verba.PropertyChanged += entity.BOChanged;
        }

        /// <summary>
        /// The next number is the highest stored Numero plus one, e.g. 41 becomes 42. Max over an
        /// empty table throws, and the catch turns that into 1. Any other exception here also
        /// yields 1.
        /// </summary>
        private int obtemProximoNumero()
        {
            try
            {
                return (from o in Db.GetTable<OrcamentoEntity>()
                        select o.Numero).Max() + 1;
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Works like obtemProximoNumero but only looks at rows with the given number. A number
        /// that has no rows yet starts at version 1.
        /// </summary>
        private int obtemProximaVersao(int numero)
        {
            try
            {
                return (from o in Db.GetTable<OrcamentoEntity>()
                        where o.Numero == numero
                        select o.Versao).Max() + 1;
            }
            catch
            {
                return 1;
            }
        }
    }
}
