/*
 * Saves an imported collection return file and its occurrence records, and checks whether a file
 * was already imported. SalvaArquivo inserts the header row first and submits it, so the
 * database-generated Id can be copied back into the DTO. That Id then becomes the foreign key of
 * every detail row, which is queued and written in a second SubmitChanges. Foreign-key violations
 * are recognised by constraint name in the exception message and turned into user-facing messages.
 * Any other error is rethrown unchanged.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using DataTransfer.DTO;
using DataAccess.Entity;
using Infra.TypeExtension;
using System.Linq.Expressions;

namespace DataAccess.Repository {
    public class OcorrenciaDeCobrancaRepository : RepositoryBase {
        /// <summary>
        /// The order is required because salvaOcorrencias reads arquivo.Id, which is set only after
        /// salvaArquivo submits the header.
        /// </summary>
        public void SalvaArquivo(ArquivoDeRetornoDeCobrancaDTO arquivo) {
            salvaArquivo(arquivo);
            salvaOcorrencias(arquivo);
        }
        /// <summary>
        /// Returns true only when the same name is already stored for the same checking account, so
        /// the same name under a different account does not match. Any() lets the query test for
        /// existence without loading rows.
        /// </summary>
        public bool ExisteArquivo(int idContaCorrente, string nome) {
            Table<ArquivoDeRetornoDeCobrancaEntity>
                   table = Db.GetTable<ArquivoDeRetornoDeCobrancaEntity>();
            var result = from arquivo in table where arquivo.IdContaCorrente == idContaCorrente && arquivo.Nome == nome select arquivo;
            return result.Any();
        }
        private void salvaArquivo(ArquivoDeRetornoDeCobrancaDTO arquivo) {
            try {
                ArquivoDeRetornoDeCobrancaEntity entity = new ArquivoDeRetornoDeCobrancaEntity();
                adapta(arquivo, entity);
                Db.GetTable<ArquivoDeRetornoDeCobrancaEntity>().InsertOnSubmit(entity);
                Db.SubmitChanges();
                // Once SubmitChanges has run, the entity holds the generated key. Copying it into
                // the DTO is what links the details to this header.
                arquivo.Id = entity.Id;
            } catch (Exception ex) {
                // The message is upper-cased before matching, so the constraint name matches in
                // any letter case. Unmatched errors are rethrown by the bare throw, which keeps
                // the original stack trace.
                if (ex.Message.ToUpper().Contains("ARQUIVODERETORNODECOBRANCA_FK01")) throw new Exception("Conta corrente não encontrada!");
                if (ex.Message.ToUpper().Contains("ARQUIVODERETORNODECOBRANCA_FK02")) throw new Exception("Usuário não encontrado!");
                throw;
            }
        }

        private void salvaOcorrencias(ArquivoDeRetornoDeCobrancaDTO arquivo) {
            try {
                // All details are queued and then written by one SubmitChanges. An empty Detalhes
                // list queues nothing.
                foreach(ArquivoDeRetornoDeCobrancaDTO.Detalhe detalhe in arquivo.Detalhes) {
                    OcorrenciaDeCobrancaEntity entity = new OcorrenciaDeCobrancaEntity();
                    adapta(arquivo.Id, detalhe, entity);
                    Db.GetTable<OcorrenciaDeCobrancaEntity>().InsertOnSubmit(entity);
                }
                Db.SubmitChanges();
            } catch(Exception ex) {
                if(ex.Message.ToUpper().Contains("OCORRENCIADECOBRANCABANCARIA_FK01")) throw new Exception("Arquivo inexistente!");
                throw;
            }
        }

        private void adapta(ArquivoDeRetornoDeCobrancaDTO dto, ArquivoDeRetornoDeCobrancaEntity entity) {
            entity.DataDaGravacao = MyDate.FromString(dto.DataDaGravacao).Value;
            entity.DataDaImportacao = dto.DataDaImportacao;
            entity.IdContaCorrente = dto.IdContaCorrente;
            entity.IdUsuario = dto.IdUsuario;
            entity.Nome = dto.Nome;
            entity.Sequencia = dto.Sequencia;
        }
        private void adapta(int idArquivo, ArquivoDeRetornoDeCobrancaDTO.Detalhe dto, OcorrenciaDeCobrancaEntity entity) {
            entity.IdArquivo = idArquivo;
            entity.DataDaOcorrencia = MyDate.FromString(dto.DataDaOcorrencia).Value;
            entity.NossoNumero = dto.NossoNumero;
            entity.IsPagamento = dto.IsPagamento;
            entity.Codigo = dto.CodigoDaOcorrencia;
            entity.IdTipo = dto.IdTipo;
            entity.Mensagem = dto.Mensagem;
            entity.ValorAbatimento = dto.ValorAbatimento;
            entity.ValorDesconto = dto.ValorDesconto;
            entity.ValorJuros = dto.ValorJuros;
            entity.ValorMulta = dto.ValorMulta;
            entity.ValorOutrosAcrescimos = dto.ValorOutrosAcrescimos;
            entity.ValorPrincipal = dto.ValorPrincipal;
            entity.Descricao = dto.Descricao;
        }
    }
}
