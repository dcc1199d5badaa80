/*
 * Reads input-application records ("fichas") and the applications attached to them, for screens
 * and reports. Every query goes through the shared Db context. Lists meant for choosing records
 * are limited to the companies or storage locations the current user is allowed to see. The
 * methods that return DTOs first load the matching fichas and then load their applications in a
 * second query, grouping them by ficha id. Each ficha's Aplicacoes list is filled only after both
 * queries have run.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class FichaDeAplicacaoDeInsumosReader : BasicReader
    {
        private readonly Repositorio repositorio = new Repositorio();

        public List<string> ListaAutores()
        {
            // The ids of the allowed companies are fetched first so the query can filter on them.
            // A ficha has no company of its own, so the filter reaches it through the join to its
            // Fazenda.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Grouping by author name removes duplicate names, so each name appears once, sorted.
            // Only fichas applied from six months before today onward count. Fichas with no author
            // are excluded, so a null key never shows up.
            var resultado = (from ficha in Db.GetTable<FichaDeAplicacaoDeInsumosEntity>()
                             join fazenda in Db.GetTable<Fazenda>()
                                on ficha.IdFazenda equals fazenda.Id
                             where idsEmpresas.Contains(fazenda.IdEmpresa)
                                && ficha.DataDaAplicacao >= DateTime.Today.AddMonths(-6)
                                && ficha.NomeDoAutor != null
                             group ficha by ficha.NomeDoAutor into grupo
                             orderby grupo.Key
                             select grupo.Key);

            return resultado.ToList();
        }

        public List<FichaDeAplicacaoDeInsumosProxy> ListaFichas(int idAnoAgricola, int idFazenda)
        {
            var locaisDeArmazenagemReader = new LocalDeArmazenagemReader();

            // Only fichas whose storage location is in the user's allowed list are kept.
            var idsLocaisDeArmazenagem = locaisDeArmazenagemReader.ListaIdsDosLocaisPermitidos();

            var queryTodasFichasDeAplicacao = Db.GetTable<FichaDeAplicacaoDeInsumosEntity>()
                .Where(ficha =>
                    idsLocaisDeArmazenagem.Contains(ficha.IdLocalDeArmazenagem) &&
                    ficha.IdAnoAgricola == idAnoAgricola &&
                    ficha.IdFazenda == idFazenda);

            // This is an inner join, so a ficha whose storage location row is missing is dropped.
            // Sorting by Id after the date gives a fixed order when two fichas share the same
            // date.
            var resultado = (from ficha in queryTodasFichasDeAplicacao
                             join local in Db.GetTable<LocalDeArmazenagemEntity>()
                                on ficha.IdLocalDeArmazenagem equals local.Id
                             orderby ficha.DataDaAplicacao, ficha.Id
                             select new FichaDeAplicacaoDeInsumosProxy
                             {
                                 DataDaAplicacao = ficha.DataDaAplicacao,
                                 Id = ficha.Id,
                                 IdLocal = ficha.Id.ToString(),
                                 NomeDoAutor = ficha.NomeDoAutor,
                                 NomeDoLocalDeArmazenagem = local.Nome
                             });

            return resultado.ToList();
        }

        public List<FichaDeAplicacaoDeInsumosDTO> ListaFichas(List<int> idsFichas)
        {
            // This runs two queries no matter how many ids are passed: one for the fichas and one
            // for all of their applications. This avoids a separate query for each ficha. Ids with
            // no matching ficha are simply absent from the result.
            var fichas = QueryFichas
                .Where(f => idsFichas.Contains(f.Id))
                .ToList();

            var aplicacoes = QueryAplicacoes
                .Where(a => idsFichas.Contains(a.IdFicha))
                .ToLookup(a => a.IdFicha);

            foreach (var ficha in fichas)
            {
                // Looking up a missing key in an ILookup returns an empty sequence. A ficha with
                // no applications therefore gets an empty list, not null.
                ficha.Aplicacoes = aplicacoes[ficha.Id].OrderBy(a => a.Id).ToList();
            }

            return fichas;
        }

        public List<FichaDeAplicacaoDeInsumosDTO> Lista(int[] idsAnosAgricolas, int[] idsFazendas)
        {
            var fichas = QueryFichas
                .Where(f => 
                    idsAnosAgricolas.Contains(f.IdAnoAgricola) &&
                    idsFazendas.Contains(f.IdFazenda))
                .ToList();

            // Applications are filtered by their own year and farm fields, not through their
            // ficha. They are then grouped by IdFicha, so they attach to the fichas loaded above.
            var aplicacoes = QueryAplicacoes
                .Where(a =>
                    idsAnosAgricolas.Contains(a.IdAnoAgricola) &&
                    idsFazendas.Contains(a.IdFazenda))
                .ToLookup(a => a.IdFicha);

            foreach (var ficha in fichas)
            {
                ficha.Aplicacoes = aplicacoes[ficha.Id].OrderBy(a => a.Id).ToList();
            }

            return fichas;
        }

        public FichaDeAplicacaoDeInsumosDTO ConsultaFicha(int idFicha)
        {
            var ficha = QueryFichas.FirstOrDefault(f => f.Id == idFicha);

            // When no ficha has this id, the method returns null without querying applications.
            if (ficha == null)
                return null;

            ficha.Aplicacoes = QueryAplicacoes
                .Where(a => a.IdFicha == idFicha)
                .OrderBy(a => a.Id)
                .ToList();

            return ficha;
        }
    }
}
