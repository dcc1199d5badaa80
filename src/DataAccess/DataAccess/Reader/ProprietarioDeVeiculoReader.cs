/*
 * Reads ProprietarioDeVeiculoEntity rows as ProprietarioDeVeiculoDTO objects through one private
 * projection, QueryProprietarios. The projection adds the state abbreviation (Sigla) from the
 * UnidadeDaFederacaoEntity it is joined to. ListaProprietarios runs the full projection. The
 * Consulta methods filter by id, name, Cpf or Cnpj and return the first match, or null when
 * nothing matches.
 */
using System.Collections.Generic;
using System.Linq;

using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class ProprietarioDeVeiculoReader : RepositoryBase
    {
        //----------------------------------------------------------------------
        IQueryable<ProprietarioDeVeiculoDTO> QueryProprietarios
        //----------------------------------------------------------------------
        {
            get 
            {
                // Inner join on IdUnidadeDaFederacao: an owner without a matching
                // UnidadeDaFederacaoEntity row is missing from every list and lookup in this
                // class. The query is rebuilt on each access and runs only when a method calls
                // ToList or FirstOrDefault.
                var queryProprietarios = from proprietario in Db.GetTable<ProprietarioDeVeiculoEntity>()
                                         join uf in Db.GetTable<UnidadeDaFederacaoEntity>() on proprietario.IdUnidadeDaFederacao equals uf.Id
                                         select new ProprietarioDeVeiculoDTO 
                                         { 
                                             Cnpj                      = proprietario.Cnpj,
                                             Cpf                       = proprietario.Cpf, 
                                             Id                        = proprietario.Id, 
                                             IdFornecedor              = proprietario.IdFornecedor,
                                             IdUnidadeDaFederacao      = proprietario.IdUnidadeDaFederacao,  
                                             InscricaoEstadual         = proprietario.InscricaoEstadual,
                                             IsAtivo                   = proprietario.IsAtivo,
                                             Natureza                  = proprietario.Natureza,
                                             Nome                      = proprietario.Nome,
                                             Rntrc                     = proprietario.Rntrc,
                                             SiglaDaUnidadeDaFederacao = uf.Sigla,
                                             TimeStamp                 = proprietario.TimeStamp,
                                             TipoDeProprietario        = proprietario.TipoDeProprietario,
                                         };

                return queryProprietarios;
            }
        }

        //----------------------------------------------------------------------
        public List<ProprietarioDeVeiculoDTO>
            ListaProprietarios()
        //----------------------------------------------------------------------
        {
            // Runs the projection with no filter or ordering, so every joined owner is returned,
            // active or not.
            var proprietarios = QueryProprietarios.ToList();

            return proprietarios;
        }

        //----------------------------------------------------------------------
        public ProprietarioDeVeiculoDTO
            ConsultaProprietario(int idProprietario)
        //----------------------------------------------------------------------
        {
            // Returns null when no joined row has this Id.
            var proprietario = QueryProprietarios.FirstOrDefault(c => c.Id == idProprietario);

            return proprietario;
        }

        //----------------------------------------------------------------------
        public ProprietarioDeVeiculoDTO
            ConsultaProprietarioPeloNome(string nome)
        //----------------------------------------------------------------------
        {
            // Upper-casing both sides makes the match case-insensitive: a stored "abc" matches an
            // input "ABC". With duplicate names, only the first row is returned, and no ordering
            // decides which.
            var proprietario = QueryProprietarios.FirstOrDefault(c => c.Nome.ToUpper() == nome.ToUpper());

            return proprietario;
        }

        //----------------------------------------------------------------------
        public ProprietarioDeVeiculoDTO
            ConsultaProprietarioPeloCpf(string cpf)
        //----------------------------------------------------------------------
        {
            // An exact match on Cpf with no formatting applied here. The input must be in the
            // stored form.
            var proprietario = QueryProprietarios.FirstOrDefault(c => c.Cpf == cpf);

            return proprietario;
        }

        //----------------------------------------------------------------------
        public ProprietarioDeVeiculoDTO
            ConsultaProprietarioPeloCnpj(string cnpj)
        //----------------------------------------------------------------------
        {
            // An exact match on Cnpj. As with Cpf, the first matching row is returned, or null.
            var proprietario = QueryProprietarios.FirstOrDefault(c => c.Cnpj == cnpj);

            return proprietario;
        }
    }
}
