/*
 * Saves a stock adjustment as a MovimentoDeEstoque row. When Id is 0 it inserts a new row, and
 * otherwise it updates the stored row. After SubmitChanges it passes the saved movement to
 * SaldoDeEstoqueRepository.Valida. adapta fills the entity from the DTO and the user id, and marks
 * the origin as "Ajuste". Foreign-key errors from the database are turned into readable messages.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Domain.entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class AjusteDeEstoqueRepository : RepositoryBase
    {
        public void Salva(AjusteDeEstoqueDTO ajuste, int idUsuario)
        {
            try
            {
                if (ajuste.Id == 0)
                {
                    var movimento = new MovimentoDeEstoque();
                    adapta(ajuste, movimento);
                    movimento.IdUsuario = idUsuario;
                    Db.GetTable<MovimentoDeEstoque>().InsertOnSubmit(movimento);
                    Db.SubmitChanges();
                    // Id and TimeStamp are read back after SubmitChanges, so the caller's DTO
                    // holds the generated key and the row version its next update needs.
                    ajuste.Id = movimento.Id;
                    ajuste.TimeStamp = movimento.TimeStamp;
                    // Valida runs only after the movement is written. If it throws, the catch
                    // below rethrows its error unchanged unless the message contains one of the
                    // constraint names.
                    new SaldoDeEstoqueRepository().Valida(movimento);
                }
                else
                {
                    // consulta registro para manter integridade do concorrencia otimista
                    var entity = Db.GetTable<MovimentoDeEstoque>().Cast<MovimentoDeEstoque>().Where(m => m.Id == ajuste.Id).FirstOrDefault();
                    // A missing row raises an error instead of falling back to an insert, so the
                    // update branch never creates a record.
                    if (entity == null) throw new Exception("Movimento não encontrado!");
                    adapta(ajuste, entity);
                    entity.IdUsuario = idUsuario;
                    Db.SubmitChanges();
                    ajuste.TimeStamp = entity.TimeStamp;
                    new SaldoDeEstoqueRepository().Valida(entity);
                }

            }
            catch (Exception ex)
            {
                // Messages are upper-cased and matched against constraint names, and the first
                // match wins. Any other error is rethrown with its original stack.
                if (ex.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK01")) throw new Exception("Local de armazenagem não cadastrado!");
                if (ex.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK02")) throw new Exception("Item não cadastrado!");
                if (ex.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK03")) throw new Exception("Usuário não cadastrado!");
                if (ex.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK04")) throw new Exception("Unidade de medida não cadastrada!");
                if (ex.Message.ToUpper().Contains("MOVIMENTODEESTOQUE_FK05")) throw new Exception("Unidade de medida não cadastrada!");
                throw;
            }

        }

        private void adapta(AjusteDeEstoqueDTO ajuste, MovimentoDeEstoque movimento)
        {
            Copia(ajuste.TimeStamp, movimento.TimeStamp);
            movimento.IdItem = ajuste.Item.Id;
            movimento.IdLocal = ajuste.Local.Id;
            movimento.IdAnoAgricola = ajuste.IdAnoAgricola;
            movimento.Natureza = ajuste.Natureza;
            movimento.NomeDoItem = ajuste.Item.Nome;
            movimento.NumeroDocumento = ajuste.NumeroDoDocumento;
            // DataEHora takes the clock time of each save, so an update also overwrites it.
            // DataReferencia comes from the DTO.
            movimento.DataEHora = DateTime.Now;
            movimento.DataReferencia = ajuste.DataReferencia;
            movimento.Quantidade = ajuste.Quantidade;
            // The volume count equals the quantity, with Multiplo 1 and the item's unit used for
            // both measure and volume. For example, Quantidade 12 gives NumeroDeVolumes 12.
            movimento.NumeroDeVolumes = ajuste.Quantidade;
            movimento.CustoMedio = ajuste.CustoMedio;
            movimento.Historico = ajuste.Historico;
            movimento.Valor = ajuste.Valor;
            // Origem "Ajuste" with IdOrigem 0 marks the movement as an adjustment with no source
            // id.
            movimento.Origem = "Ajuste";
            movimento.IdOrigem = 0;
            movimento.IdUnidadeDeMedida = ajuste.Item.IdUnidade;
            movimento.IdUnidadeDeVolume = ajuste.Item.IdUnidade;
            movimento.Multiplo = decimal.One;
            // An empty lot number is stored as null rather than as an empty string.
            movimento.NumeroDoLote = string.IsNullOrEmpty(ajuste.NumeroDoLote) ? null : ajuste.NumeroDoLote;
        }
    }
}
