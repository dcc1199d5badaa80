/*
 * Reads farm operations joined with their unit of measure into DTOs and lists them by name.
 */
using System.Linq;
using System.Collections.Generic;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader {

    public class OperacaoAgricolaReader : BasicReader {

        public IQueryable<OperacaoAgricolaDTO> QueryOperacoes {
            get {
                // This is an inner join, so an operation whose IdUnidadeDeMedida matches no unit
                // row is left out of every result.
                return Db.GetTable<OperacaoAgricolaEntity>()
                    .Join(Db.GetTable<UnidadeDeMedidaEntity>(),
                              operacao => operacao.IdUnidadeDeMedida,
                              unidade => unidade.Id,
                              (operacao, unidade) => new OperacaoAgricolaDTO {
                                  AbreviaturaDaUnidadeDeMedida = unidade.Abreviatura,
                                  Id = operacao.Id,
                                  IdUnidadeDeMedida = operacao.IdUnidadeDeMedida,
                                  IsAtiva = operacao.Ativa,
                                  Nome = operacao.Nome,
                                  TimeStamp = operacao.TimeStamp
                              });
            }
        }

        public List<OperacaoAgricolaDTO> ListaOperacoes() {
            // There is no filter on IsAtiva, so inactive operations are listed along with active
            // ones, sorted by name.
            var query = QueryOperacoes.OrderBy(operacao => operacao.Nome);

            return query.ToList();
        }
    }
}
