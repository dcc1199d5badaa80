/*
 * Reads, caches, lists, saves and deletes operation-nature records by mapping rows of
 * NaturezaDeOperacaoEntity to NaturezaDeOperacaoBO objects and back. Reads go through the
 * QueryNaturezas projection, which is filtered, sorted or loaded into an in-memory pool. Writes
 * copy BO fields onto an entity with PrenchimentoEntity and register it with the table for insert,
 * or delete it. These calls only queue the changes and do not submit them.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.Vendas;
using Domain.interfaces;

namespace DataAccess.Repository {

    public class NaturezaDeOperacaoRepository : RepositoryBase, INaturezaDeOperacaoRepository {

        /// <summary>
        /// Stays null until CriaPool runs. After that, Consulta answers only from this snapshot,
        /// keyed by Id. Salva and Exclui do not update it.
        /// </summary>
        private Dictionary<int, NaturezaDeOperacaoBO> pool;

        /// <summary>
        /// The query is deferred, so the filters and ordering in Consulta and Lista compose into it
        /// before it runs. Every column except the entity itself is copied into a fresh BO for each
        /// row.
        /// </summary>
        public IQueryable<NaturezaDeOperacaoBO> QueryNaturezas {
            get {
                return from natureza in Db.GetTable<NaturezaDeOperacaoEntity>() select new NaturezaDeOperacaoBO() { Descricao = natureza.Descricao, Id = natureza.Id, IsAtiva = natureza.IsAtiva, IsContabilizavel = natureza.IsContabilizavel, IsContratoDeVendaObrigatorio = natureza.IsContratoDeVendaObrigatorio, IsHabilitadoParaNFe = natureza.IsHabilitadoParaNFe, IsMovimentacaoDeMercadorias = natureza.IsMovimentacaoDeMercadorias, Nome = natureza.Nome, TimeStamp = natureza.TimeStamp, Cfop = natureza.Cfop, CEnqIpi = natureza.CEnqIpi, CstIcms = natureza.CstIcms,  CstPis = natureza.CstPis,  CstCofins = natureza.CstCofins,  CstIpi = natureza.CstIpi,  Csosn = natureza.Csosn,  ModalidadeBcIcms = natureza.ModalidadeBcIcms,  ModalidadeBcIcmsSt = natureza.ModalidadeBcIcmsSt,  PercReducaoBcIcms = natureza.PercReducaoBcIcms,  AliquotaIcms = natureza.AliquotaIcms,  AliquotaIcmsSt = natureza.AliquotaIcmsSt,  AliquotaPis = natureza.AliquotaPis,  AliquotaPisSt = natureza.AliquotaPisSt,  AliquotaCofins = natureza.AliquotaCofins,  AliquotaCofinsSt = natureza.AliquotaCofinsSt,  AliquotaIpi = natureza.AliquotaIpi,  CodigoBeneficioFiscalUF = natureza.CodigoBeneficioFiscalUF,  InformacoesAdicionaisFisco = natureza.InformacoesAdicionaisFisco };
            }
        }

        public void CriaPool() {
            // Loads every row at once. ToDictionary throws if two rows share an Id.
            pool = (from n in QueryNaturezas select n).ToDictionary(n => n.Id);
        }

        public NaturezaDeOperacaoBO Consulta(int idNatureza) {
            // Without a pool, each call runs its own query, and FirstOrDefault gives null when no
            // row matches.
            if(pool == null)
                return (from n in QueryNaturezas where n.Id == idNatureza select n).FirstOrDefault();
            else {
                // Checking ContainsKey first makes an unknown id return null, the same result as
                // the query path, instead of throwing KeyNotFoundException.
                if(!pool.ContainsKey(idNatureza))
                    return null;
                else
                    return pool[idNatureza];
            }
        }

        public List<NaturezaDeOperacaoBO> Lista() {
            // Runs the query at once and returns all records, active or not, sorted by Descricao.
            return (from n in QueryNaturezas
                    orderby n.Descricao
                    select n).ToList();
        }

        public void Salva(NaturezaDeOperacaoBO natureza) {
            // An Id of 0 marks a record not yet stored, so a new entity is built. Any other Id is
            // treated as an update of an existing row.
            if(natureza.Id == 0) {
                NaturezaDeOperacaoEntity entity = new NaturezaDeOperacaoEntity();
                PrenchimentoEntity(entity, natureza);
                // Subscribes the BO to the entity's change notifications. Each call to Salva adds
                // another subscription to the entity it touches.
                entity.PropertyChanged += natureza.EntityChanged;
                // The row is only queued for insert here.
                Db.GetTable<NaturezaDeOperacaoEntity>().InsertOnSubmit(entity);
            } else {
                // Loads the tracked entity so that assigning its properties is recorded as an
                // update. An unknown Id throws instead of creating a row.
                NaturezaDeOperacaoEntity entity = (from i in Db.GetTable<NaturezaDeOperacaoEntity>().Cast<NaturezaDeOperacaoEntity>() where i.Id == natureza.Id select i).FirstOrDefault();
                if(entity == null)
                    throw new System.Exception("Natureza de operação não encontrada!");
                PrenchimentoEntity(entity, natureza);
                entity.PropertyChanged += natureza.EntityChanged;
            }
        }

        public void Exclui(int idNatureza) {
            // Same lookup and exception as the update path in Salva. The entity is only marked for
            // deletion.
            NaturezaDeOperacaoEntity entity = (from i in Db.GetTable<NaturezaDeOperacaoEntity>().Cast<NaturezaDeOperacaoEntity>() where i.Id == idNatureza select i).FirstOrDefault();
            if(entity == null)
                throw new System.Exception("Natureza de operação não encontrada!");
            Db.GetTable<NaturezaDeOperacaoEntity>().DeleteOnSubmit(entity);
        }


        /// <summary>
        /// Copies every editable field from the BO onto the entity but never assigns Id, so an
        /// existing row keeps its key.
        /// </summary>
        private void PrenchimentoEntity(NaturezaDeOperacaoEntity entity, NaturezaDeOperacaoBO natureza) {
            entity.Descricao = natureza.Descricao;
            entity.IsAtiva = natureza.IsAtiva;
            entity.IsContabilizavel = natureza.IsContabilizavel;
            entity.IsContratoDeVendaObrigatorio = natureza.IsContratoDeVendaObrigatorio;
            entity.IsHabilitadoParaNFe = natureza.IsHabilitadoParaNFe;
            entity.IsMovimentacaoDeMercadorias = natureza.IsMovimentacaoDeMercadorias;
            entity.Nome = natureza.Nome;
            entity.Cfop = natureza.Cfop;
            entity.CEnqIpi = natureza.CEnqIpi;
            entity.CstIcms = natureza.CstIcms;
            entity.CstPis = natureza.CstPis;
            entity.CstCofins = natureza.CstCofins;
            entity.CstIpi = natureza.CstIpi;
            entity.Csosn = natureza.Csosn;
            entity.ModalidadeBcIcms = natureza.ModalidadeBcIcms;
            entity.ModalidadeBcIcmsSt = natureza.ModalidadeBcIcmsSt;
            entity.PercReducaoBcIcms = natureza.PercReducaoBcIcms;
            entity.AliquotaIcms = natureza.AliquotaIcms;
            entity.AliquotaIcmsSt = natureza.AliquotaIcmsSt;
            entity.AliquotaPis = natureza.AliquotaPis;
            entity.AliquotaPisSt = natureza.AliquotaPisSt;
            entity.AliquotaCofins = natureza.AliquotaCofins;
            entity.AliquotaCofinsSt = natureza.AliquotaCofinsSt;
            entity.AliquotaIpi = natureza.AliquotaIpi;
            entity.CodigoBeneficioFiscalUF = natureza.CodigoBeneficioFiscalUF;
            entity.InformacoesAdicionaisFisco = natureza.InformacoesAdicionaisFisco;
            Copia(natureza.TimeStamp, entity.TimeStamp);
        }
    }
}
