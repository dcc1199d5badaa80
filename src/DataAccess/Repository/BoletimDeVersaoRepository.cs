/*
 * Reads version bulletins and records which ones a user has viewed. ListaBoletins returns every
 * bulletin, and ListaBoletinsVisualizados returns only bulletins that have a view row for the
 * given user; both sort by date, then version, and map to DTOs. RegistraVisualizacaoDeBoletins
 * uses the viewed list to skip ids already recorded, queues a view row for each remaining id, and
 * then saves all of them in one SubmitChanges call.
 */
using DataAccess.Entity;
using Domain.entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;
using Infra.DataBase;

namespace DataAccess.Repository
{
    public partial class BoletimDeVersaoRepository : RepositoryBase
    {
        public List<BoletimDeVersaoDTO> ListaBoletins()
        {
            var query = Db.GetTable<BoletimDeVersaoEntity>()
                .OrderBy(boletim => boletim.Data)
                .ThenBy(boletim => boletim.Versao)
                .Select(boletim => new BoletimDeVersaoDTO() { 
                    Data = boletim.Data,
                    Id = boletim.Id,
                    Versao = boletim.Versao
                });

            return query.ToList();
        }

        public List<BoletimDeVersaoDTO> ListaBoletinsVisualizados(int idUsuario)
        {
            var boletinsDoUsuario = Db.GetTable<BoletimDeVersaoEntity>();
            var visualizacoesDeBoletins = Db.GetTable<VisualizacaoDeBoletimDeVersaoEntity>();

            // The composite key pairs each bulletin's Id with the requested user id, so a bulletin
            // matches only view rows where both IdBoletim and IdUsuario agree; for user 7, the row
            // (bulletin 3, user 7) matches, but (3, 9) does not.
            var query = boletinsDoUsuario.Join(visualizacoesDeBoletins, boletim => new { IdBoletim = boletim.Id, IdUsuario = idUsuario }, visualizacao => new { visualizacao.IdBoletim, visualizacao.IdUsuario }, (boletim, visualizacao) => new
            { 
                boletim,
                visualizacao
            })
            .OrderBy(h => h.boletim.Data)
            .ThenBy(h => h.boletim.Versao)
            .Select(h => new BoletimDeVersaoDTO() { 
                Data = h.boletim.Data,
                Id = h.boletim.Id,
                Versao = h.boletim.Versao
            });

            return query.ToList();
        }

        public void RegistraVisualizacaoDeBoletins(int idUsuario, List<int> idsBoletins)
        {
            try
            {
                // Keyed by bulletin Id so each requested id is looked up directly.
                var boletinsVisualizados = ListaBoletinsVisualizados(idUsuario).ToDictionary(b => b.Id);
                
                foreach (var id in idsBoletins)
                {
                    if (boletinsVisualizados.ContainsKey(id))
                        continue;

                    var visualizacao = new VisualizacaoDeBoletimDeVersaoEntity();

                    visualizacao.IdUsuario = idUsuario;
                    visualizacao.IdBoletim = id;
                    // Inserts are only queued here and reach the database at SubmitChanges.
                    Db.GetTable<VisualizacaoDeBoletimDeVersaoEntity>().InsertOnSubmit(visualizacao);
                }

                Db.SubmitChanges();
            }
            catch
            {
            }
        }
    }
}
