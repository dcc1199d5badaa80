/*
 * Reads, inserts and deletes service payment authorization rows through Db, committing each insert
 * or delete at once with SubmitChanges. Salva builds a fresh entity from the DTO through adapta
 * and, after the write, copies the entity's Id and TimeStamp back onto the DTO.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class AutorizacaoDePagamentoDeServicosRepository: RepositoryBase
    {
        public AutorizacaoDePagamentoDeServicosEntity Consulta(int idAutorizacao)
        {
            // Matches on Id; FirstOrDefault gives null when no row has that Id, so callers must
            // check before use.
            var temp = from autorizacao in Db.GetTable<AutorizacaoDePagamentoDeServicosEntity>().Cast<AutorizacaoDePagamentoDeServicosEntity>() 
                       where autorizacao.Id == idAutorizacao select autorizacao ;

            return temp.FirstOrDefault();
        }

        public void Salva(AutorizacaoDePagamentoDeServicosDTO autorizacao)
        {
            AutorizacaoDePagamentoDeServicosEntity entity = new AutorizacaoDePagamentoDeServicosEntity();
                
            adapta(autorizacao, entity);

            Db.GetTable<AutorizacaoDePagamentoDeServicosEntity>().InsertOnSubmit(entity);
            Db.SubmitChanges();

            // Read back after SubmitChanges so the caller's DTO carries the Id and TimeStamp the
            // entity holds once written.
            autorizacao.Id = entity.Id;
            autorizacao.TimeStamp = entity.TimeStamp;
        }

        /// <summary>
        /// Takes an entity, such as one from Consulta, and commits the delete at once.
        /// </summary>
        public void Exclui(AutorizacaoDePagamentoDeServicosEntity autorizacao)
        {
            Db.GetTable<AutorizacaoDePagamentoDeServicosEntity>().DeleteOnSubmit(autorizacao);
            Db.SubmitChanges();
        }

        private void adapta(AutorizacaoDePagamentoDeServicosDTO dto, AutorizacaoDePagamentoDeServicosEntity entity)
        {
            entity.Data = dto.Data;
            entity.FormaDeCobranca = dto.FormaDeCobranca;
            entity.Id = dto.Id;
            entity.IdEmpresa = dto.IdEmpresa;
            entity.IdFornecedor = dto.IdFornecedor;
            entity.IdUnidadeDeNegocio = dto.IdUnidadeDeNegocio;
            entity.NumeroDeParcelas = dto.NumeroDeParcelas;
            entity.Observacoes = dto.Observacoes;
            entity.TipoDeServico = dto.TipoDeServico;
            entity.ValorAutorizado = dto.ValorAutorizado;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }
    }
}
