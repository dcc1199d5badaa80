using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Infra.Type;
using System.Data;
using System.Data.Linq;

namespace DataAccess.Repository
{
    public partial class AjusteDeCompetenciaRepository : RepositoryBase
    {
        #region Consulta

        /// <summary>
        /// Lista todos AjusteDeCompetencia do BD
        /// </summary>
        /// <returns>Lista com os dados do AjusteDeCompetencia</returns>
        public List<AjusteDeCompetenciaDTO> ListaAjustes()
        {
            // The identity Select keeps this as a query on the table, so every row is read only
            // when montaAjustes runs it.
            var query = Db.GetTable<AjusteDeCompetenciaEntity>().Select(ajuste => ajuste);
            return montaAjustes(query);
        }

        /// <summary>
        /// Lista AjusteDeCompetencia lançados para um determinado Lançamento.
        /// </summary>
        /// <param name="idLancamento">Identificação do Lançamento (origem) do ajuste.</param>
        /// <returns>Lista com ajustes do Lançamento informado.</returns>
        public List<AjusteDeCompetenciaDTO> ListaAjustesDoLancamento(int idLancamento)
        {
            var query = Db.GetTable<AjusteDeCompetenciaEntity>().Where(ajuste => ajuste.IdLancamento == idLancamento);
            return montaAjustes(query);
        }

        /// <summary>
        /// Consulta dados do AjusteDeCompetencia.
        /// </summary>
        /// <param name="id">Identificação do AjusteDeCompetencia a ser pesquisada.</param>
        /// <returns>Dados do AjusteDeCompetencia, null caso não exista cadastrada com o id informado.</returns>
        public AjusteDeCompetenciaDTO ConsultaAjuste(int id)
        {
            var query = Db.GetTable<AjusteDeCompetenciaEntity>().Cast<AjusteDeCompetenciaEntity>().Where(ajuste => ajuste.Id == id);
            // Returns null when no row has this id.
            return montaAjustes(query).FirstOrDefault();
        }

        #endregion Consulta

        #region Manutência

        /// <summary>
        /// Inclui ou altera dados do AjusteDeCompetencia.
        /// </summary>
        /// <param name='ajuste'>Dados do AjusteDeCompetencia.</param>
        public void SalvaAjuste(AjusteDeCompetenciaDTO ajuste)
        {
            try
            {
                // Id 0 means a new record. Any other id must already exist, or the update branch
                // throws instead of inserting.
                if (ajuste.Id == 0)
                {
                    var entity = new AjusteDeCompetenciaEntity();
                    adapta(ajuste, entity);
                    Db.GetTable<AjusteDeCompetenciaEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    // Id and TimeStamp are filled in by SubmitChanges. They are copied back so the
                    // caller's next save of this DTO carries the current row version.
                    ajuste.Id = entity.Id;
                    ajuste.TimeStamp = entity.TimeStamp;
                }
                else
                {
                    // consulta registro para manter integridade do concorrencia otimista
                    var entity = Db.GetTable<AjusteDeCompetenciaEntity>().Cast<AjusteDeCompetenciaEntity>().Where(i => i.Id == ajuste.Id).FirstOrDefault();
                    // A missing id is an error here and never falls back to an insert.
                    if (entity == null) throw new Exception(string.Format("Ajuste {0} não encontrado!", ajuste.Id));
                    adapta(ajuste, entity);
                    Db.SubmitChanges();
                    // Refreshing the timestamp lets the same DTO be saved again without failing
                    // the concurrency check.
                    ajuste.TimeStamp = entity.TimeStamp;
                }

            }
            catch (Exception ex)
            {
                // Known foreign key names in the database error become user messages. Any other
                // error is rethrown unchanged by the bare throw below.
                if (ex.Message.ToUpper().Contains("_FK01")) throw new Exception("Empresa não cadastrada!");
                if (ex.Message.ToUpper().Contains("_FK02")) throw new Exception("Conta contábil não cadastrada!");
                if (ex.Message.ToUpper().Contains("_FK03")) throw new Exception("Unidade de negócio não cadastrada!");
                if (ex.Message.ToUpper().Contains("_FK04")) throw new Exception("Lançamento contábil de origem inexistente!");
                throw;
            }
        }

        /// <summary>
        /// Insere AjusteDeCompetencia em modo batch
        /// </summary>
        /// <param name="ajustes">Conjunto de dados do AjusteDeCompetencia</param>
        public void IncluiAjustes(IEnumerable<AjusteDeCompetenciaDTO> ajustes)
        {
            // Each DTO is kept paired with its entity so the generated ids can be copied back
            // after the single submit.
            var list = new List<Par>();
            try
            {
                foreach (var AjusteDeCompetencia in ajustes)
                {
                    var entity = new AjusteDeCompetenciaEntity();
                    adapta(AjusteDeCompetencia, entity);
                    Db.GetTable<AjusteDeCompetenciaEntity>().InsertOnSubmit(entity);
                    list.Add(new Par(AjusteDeCompetencia, entity));
                }
                // All queued inserts go in one SubmitChanges. If it throws, no DTO has received an
                // Id. An empty input submits nothing and changes nothing.
                Db.SubmitChanges();
                foreach (var p in list)
                {
                    (p.Objeto1 as AjusteDeCompetenciaDTO).Id = (p.Objeto2 as AjusteDeCompetenciaEntity).Id;
                    (p.Objeto1 as AjusteDeCompetenciaDTO).TimeStamp = (p.Objeto2 as AjusteDeCompetenciaEntity).TimeStamp;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.ToUpper().Contains("_FK01")) throw new Exception("Empresa não cadastrada!");
                if (ex.Message.ToUpper().Contains("_FK02")) throw new Exception("Conta contábil não cadastrada!");
                if (ex.Message.ToUpper().Contains("_FK03")) throw new Exception("Unidade de negócio não cadastrada!");
                if (ex.Message.ToUpper().Contains("_FK04")) throw new Exception("Lançamento contábil de origem inexistente!");
                throw;
            }
        }

        /// <summary>
        /// Exclui dados do AjusteDeCompetencia.
        /// </summary>
        /// <param name="id">Identificação do AjusteDeCompetencia a ser excluído</param>
        public void ExcluiAjuste(int id)
        {
            try
            {
                // consulta registro para manter integridade do concorrencia otimista
                var ajuste = Db.GetTable<AjusteDeCompetenciaEntity>().Cast<AjusteDeCompetenciaEntity>().Where(i => i.Id == id).FirstOrDefault();
                if (ajuste == null) throw new Exception(string.Format("Ajuste {0} não encontrado!", id));
                Db.GetTable<AjusteDeCompetenciaEntity>().DeleteOnSubmit(ajuste);
                Db.SubmitChanges();
            }
            catch (Exception ex)
            {
                // Any foreign key failure on delete means other rows still reference this
                // adjustment.
                if (ex.Message.ToUpper().Contains("_FK")) throw new Exception("O ajuste possui histórico. Exclusão não permitida!");
                throw;
            }
        }

        /// <summary>
        /// Adapta dados do BusinessObject para o Entity
        /// </summary>
        /// <param name="bo">Objeto com os dados</param>
        /// <param name="entity">Entity que recebe os dados</param>
        private void adapta(AjusteDeCompetenciaDTO bo, AjusteDeCompetenciaEntity entity)
        {
            // On insert this is 0, and the generated key replaces it after submit.
            entity.Id = bo.Id;
            entity.DataDeReferenciaAjustada = bo.DataDeReferenciaAjustada;
            entity.DataDeReferenciaOriginal = bo.DataDeReferenciaOriginal;
            entity.IdContaContabil = bo.IdContaContabil;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
            entity.Valor = bo.Valor;
            entity.NumeroDocumento = bo.NumeroDocumento;
            entity.IdLancamento = bo.IdLancamento;
            entity.Observacoes = bo.Observacoes;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        #endregion Manutência
    }

}
