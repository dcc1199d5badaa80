/*
 * Reads annotations attached to objects, each joined with the name of the user who wrote it. A
 * shared query projects the annotation and user rows into AnotacaoDTO. One method lists all
 * annotations for a link/object pair, and the other fetches a single annotation by id.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Certificado;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.functions;
using DataAccess.Tabelas;
using DataTransfer.DTO;
using DataTransfer.interfaces;
using DataTransfer.Util;
using Domain;
using Domain.entity;
using KeyValuePair = DataTransfer.Util.KeyValuePair;

namespace DataAccess.Reader {
    public class AnotacaoReader : BasicReader {
        private IQueryable<AnotacaoDTO> QueryAnotacoes {
            get {
                // This is an inner join on IdUsuario, so an annotation whose user row is absent is
                // not returned by either method.
                var queryAnotacoes =
                    Db.GetTable<AnotacaoEntity>().Cast<AnotacaoEntity>().Join(
                        Db.GetTable<UsuarioEntity>(),
                        anotacao => anotacao.IdUsuario,
                        usuario => usuario.Id,
                        (anotacao, usuario) => new AnotacaoDTO {
                            DataDeAlteracao = anotacao.DataDeAlteracao,
                            DataDeCriacao = anotacao.DataDeCriacao,
                            Id = anotacao.Id,
                            IdMotivo = anotacao.IdMotivo,
                            IdObjeto = anotacao.IdObjeto,
                            IdUsuario = anotacao.IdUsuario,
                            IdVinculo = anotacao.IdVinculo,
                            NomeDoUsuario = usuario.Nome,
                            Texto = anotacao.Texto,
                            Timestamp = anotacao.TimeStamp
                        });
                return queryAnotacoes;
            }
        }

        public List<AnotacaoDTO> ListaAnotacoes(int idVinculo, int idObjeto) {
            // Ordering by creation date and then Id gives annotations created at the same instant
            // a fixed order.
            return QueryAnotacoes.Where(a => a.IdVinculo == idVinculo && a.IdObjeto == idObjeto)
                .OrderBy(a => a.DataDeCriacao).ThenBy(a => a.Id).ToList();
        }

        public AnotacaoDTO ConsultaAnotacao(int id) {
            // Returns null when no annotation has this id.
            return QueryAnotacoes.FirstOrDefault(a => a.Id == id);
        }
    }
}
