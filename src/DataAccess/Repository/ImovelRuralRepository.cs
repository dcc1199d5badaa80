/*
 * Moves rural property records and their two child lists, counterparties and explorations, between
 * the Db tables and the business objects. Reads go through three deferred projection queries that
 * turn entity rows into BOs, and the lookup methods then attach each property's children by
 * IdImovel. An optional in-memory pool, filled by CriaPool, replaces database reads in
 * ConsultaImovel once it exists. Saving copies the BO onto a new or loaded entity and syncs each
 * child list by Id. Inserts and deletes are only queued on the tables with InsertOnSubmit and
 * DeleteAllOnSubmit; this class never submits them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Imobilizado;
using Domain.interfaces;
using DataAccess.Entity;
namespace DataAccess.Repository
{
    public class ImovelRuralRepository : RepositoryBase, IImovelRuralRepository
    {
        /// <summary>
        /// Snapshot of every property keyed by Id. It stays null until CriaPool runs, and from then
        /// on ConsultaImovel answers only from it.
        /// </summary>
        private Dictionary<int, ImovelRuralBO> pool;
        /// <summary>
        /// Each access builds a new deferred query, so a Where added by a caller, as in
        /// ConsultaImovel, becomes part of the query before it runs.
        /// </summary>
        public IQueryable<ImovelRuralBO> QueryImoveis
        {
            get
            {
                IQueryable<ImovelRuralBO> queryImoveis =
                    from imovel in Db.GetTable<ImovelRuralEntity>()
                    select new ImovelRuralBO
                    {
                        Bairro = imovel.Bairro,
                        Caepf = imovel.Caepf,
                        Cep = imovel.Cep,
                        Complemento = imovel.Complemento,
                        Endereco = imovel.Endereco,
                        Id = imovel.Id,
                        IdMunicipio = imovel.IdMunicipio,
                        IsHabilitadoParaLancamentos = imovel.IsHabilitadoParaLancamentos,
                        IdInscricaoEstadual = imovel.IdInscricaoEstadual,
                        IsImovelPrincipalDaInscricao = imovel.IsImovelPrincipalDaInscricao,
                        Nirf = imovel.Nirf,
                        Matricula = imovel.Matricula,
                        Nome = imovel.Nome,
                        Numero = imovel.Numero,
                        TimeStamp = imovel.TimeStamp
                    };
                return queryImoveis;
            }
        }

        public IQueryable<ImovelRuralBO.Contraparte> QueryContrapartes
        {
            get
            {
                IQueryable<ImovelRuralBO.Contraparte> queryContrapartes =
                    from contraparte in Db.GetTable<ContraparteDeImovelRuralEntity>()
                    select new ImovelRuralBO.Contraparte
                    {
                        Cnpj = contraparte.Cnpj,
                        CodigoDoTipo = contraparte.CodigoDoTipo,
                        Cpf = contraparte.Cpf,
                        Id = contraparte.Id,
                        IdEmpresa = contraparte.IdEmpresa,
                        IdImovel = contraparte.IdImovel,
                        Natureza = contraparte.Natureza,
                        Nome = contraparte.Nome,
                        PercentagemDeParticipacao = contraparte.PercentagemDeParticipacao,
                        TimeStamp = contraparte.TimeStamp
                    };
                return queryContrapartes;
            }
        }

        public IQueryable<ImovelRuralBO.Exploracao> QueryExploracoes
        {
            get
            {
                IQueryable<ImovelRuralBO.Exploracao> queryExplorações =
                    from exploracao in Db.GetTable<ExploracaoDeImovelRuralEntity>()
                    select new ImovelRuralBO.Exploracao
                    {
                        CodigoDoTipoDeExploracao = exploracao.CodigoDoTipoDeExploracao,
                        DataFinal = exploracao.DataFinal,
                        DataInicial = exploracao.DataInicial,
                        Id = exploracao.Id,
                        IdEmpresa = exploracao.IdEmpresa,
                        IdImovel = exploracao.IdImovel,
                        PercentagemDeParticipacao = exploracao.PercentagemDeParticipacao,
                        TimeStamp = exploracao.TimeStamp
                    };
                return queryExplorações;
            }
        }

        /// <summary>
        /// Loads every property with its children through ListaImoveis. ToDictionary throws if two
        /// properties share an Id, and a later call replaces the whole snapshot.
        /// </summary>
        public void CriaPool()
        {
            pool = ListaImoveis().ToDictionary(i => i.Id);
        }

        public ImovelRuralBO ConsultaImovel(int idImovel)
        {
            // With a pool, the database is never read. An Id inserted after the snapshot was taken
            // yields null until CriaPool runs again.
            if (pool != null)
            {
                return pool.ContainsKey(idImovel) ? pool[idImovel] : null;
            }
            // Without a pool, one query reads the property and two more read its children, each
            // filtered by this Id.
            ImovelRuralBO imovel = QueryImoveis.FirstOrDefault(i => i.Id == idImovel);
            if (imovel == null)
            {
                return null;
            }
            var listaContrapartes = QueryContrapartes.Where(c => c.IdImovel == idImovel).ToList();
            var listaExplorações = QueryExploracoes.Where(c => c.IdImovel == idImovel).ToList();
            imovel.AdicionaContrapartes(listaContrapartes);
            imovel.AdicionaExploracoes(listaExplorações);
            return imovel;
        }

        public List<ImovelRuralBO> ListaImoveis()
        {
            // Children are attached only when at least one property was read. An empty result
            // skips both child queries and returns an empty list.
            List<ImovelRuralBO> listaImoveis =  QueryImoveis.ToList();
            if (listaImoveis.Any())
            {
                // Each child table is read whole in one query and grouped by IdImovel, instead of
                // being queried once per property.
                ILookup<int, ImovelRuralBO.Contraparte> lookupContrapartes = QueryContrapartes.ToLookup(c => c.IdImovel);
                ILookup<int, ImovelRuralBO.Exploracao> lookupExploracoes = QueryExploracoes.ToLookup(c => c.IdImovel);
                foreach (ImovelRuralBO imovel in listaImoveis)
                {
                    // An ILookup returns an empty sequence for a missing key, so a property with
                    // no children gets empty lists rather than an error.
                    imovel.AdicionaContrapartes(lookupContrapartes[imovel.Id].ToList());
 					imovel.AdicionaExploracoes(lookupExploracoes[imovel.Id].ToList());
                }
            }
            return listaImoveis;
        }

        public List<ImovelRuralBO> ListaImoveisDaInscricao(int idInscricaoEstadual)
        {
            // Only properties of this inscription are read, but the child lookups below still load
            // the full child tables and index them by IdImovel.
            List<ImovelRuralBO> listaImovelRuralBos = QueryImoveis.Where(i => i.IdInscricaoEstadual == idInscricaoEstadual).ToList();
            if (listaImovelRuralBos.Any())
            {
                ILookup<int, ImovelRuralBO.Contraparte> lookupContrapartes = QueryContrapartes.ToLookup(c => c.IdImovel);
                ILookup<int, ImovelRuralBO.Exploracao> lookupExploracoes = QueryExploracoes.ToLookup(c => c.IdImovel);
                foreach (ImovelRuralBO imovel in listaImovelRuralBos)
                {
                    imovel.AdicionaContrapartes(lookupContrapartes[imovel.Id].ToList());
 					imovel.AdicionaExploracoes(lookupExploracoes[imovel.Id].ToList());
                }
            }
            return listaImovelRuralBos;
        }

        /// <summary>
        /// The property is saved first, then its counterparties and explorations. Each child sync
        /// reads the stored rows for imovel.Id and deletes those the BO no longer lists.
        /// </summary>
        public void SalvaImovel(ImovelRuralBO imovel)
        {
            salvaImovel(imovel);
            salvaContrapartes(imovel);
			salvaExploracoes(imovel);
        }

        public void ExcluiImoveis(IEnumerable<int> idsImoveis)
        {
            var tabela = Db.GetTable<ImovelRuralEntity>();
            // idsImoveis is enumerated twice, for the filter and for the count. Only property rows
            // are queued for deletion; child rows are left untouched here.
            var imoveis = tabela.Cast<ImovelRuralEntity>().Where(i => idsImoveis.Contains(i.Id)).ToList();
            // All requested Ids must exist or nothing is queued. Duplicate Ids also fail: for ids
            // 3, 5, 5 at most two rows match, so 2 differs from 3 and the call throws.
            if (imoveis.Count != idsImoveis.Count())
            {
                throw new Exception("Imóvel não encontrado!");
            }
            tabela.DeleteAllOnSubmit(imoveis);
        }

        private void salvaImovel(ImovelRuralBO imovel)
        {
            // An Id of 0 marks a property not yet stored, so a new entity is queued for insert.
            // Any other Id must match an existing row.
            if (imovel.Id == 0)
            {
                var imoveisRuraisEntity = new ImovelRuralEntity();
                adapta(imovel, imoveisRuraisEntity);
                // From here on, property changes the entity raises reach the BO through its
                // EntityChanged handler.
                imoveisRuraisEntity.PropertyChanged += imovel.EntityChanged;
                Db.GetTable<ImovelRuralEntity>().InsertOnSubmit(imoveisRuraisEntity);
            }
            else
            {
                var imoveisRuraisEntity =
                    Db.GetTable<ImovelRuralEntity>().Cast<ImovelRuralEntity>().Where(i => i.Id == imovel.Id).
                    FirstOrDefault();
                // A nonzero Id with no matching row throws, and nothing is changed for this
                // property.
                if (imoveisRuraisEntity == null)
                {
                    throw new Exception(String.Format("Imóvel rural {0} não encontrado!", imovel.Id));
                }
                adapta(imovel, imoveisRuraisEntity);
                imoveisRuraisEntity.PropertyChanged += imovel.EntityChanged;
            }
        }

        private void salvaContrapartes (ImovelRuralBO imovel)
        {
            var tabelaContrapartes = Db.GetTable<ContraparteDeImovelRuralEntity>();
            // Stored counterparties of this property are keyed by Id. Each one matched below is
            // removed, so whatever remains afterwards is absent from the BO.
            var contrapartesEntity = tabelaContrapartes.Cast<ContraparteDeImovelRuralEntity>().Where(p => p.IdImovel == imovel.Id).ToDictionary(p => p.Id);
            foreach (var contraparte in imovel.Contrapartes)
            {
                // Id 0 means new: an entity is created and queued for insert, with handlers wired
                // both ways so changes on either side reach the other.
                if (contraparte.Id == 0)
                {
                    var contraparteEntity = new ContraparteDeImovelRuralEntity();
                    adapta(contraparte, contraparteEntity);
                    contraparteEntity.PropertyChanged += contraparte.EntityChanged;
                    contraparte.PropertyChanged += contraparteEntity.BOChanged;
                    tabelaContrapartes.InsertOnSubmit(contraparteEntity);
                }
                else
                {
                    // A nonzero Id must be among this property's stored rows. The same Id listed
                    // twice in the BO also throws, because the first pass removed it from the
                    // dictionary.
                    if (!contrapartesEntity.ContainsKey(contraparte.Id))
                        throw new Exception(string.Format("Contraparte {0} não encontrada!", contraparte.Id));
                    var contraparteEntity = contrapartesEntity[contraparte.Id];
                    // Removing the matched Id is what spares this row from the deletion after the
                    // loop.
                    contrapartesEntity.Remove(contraparte.Id);
                    adapta(contraparte, contraparteEntity);
                    contraparteEntity.PropertyChanged += contraparte.EntityChanged;
                }
            }
            // Leftover rows are queued for deletion. Stored 1, 2, 3 with BO items 2 and a new one:
            // 2 is updated, one row is inserted, and 1 and 3 are deleted.
            if (contrapartesEntity.Values.Any())
                tabelaContrapartes.DeleteAllOnSubmit(contrapartesEntity.Values);
        }

        private void salvaExploracoes(ImovelRuralBO imovel)
        {
            var tabelaExploracoes = Db.GetTable<ExploracaoDeImovelRuralEntity>();
            // Same sync as for counterparties: match by Id, insert Id 0, throw on unknown Ids, and
            // delete the stored rows left over.
            var exploracoesEntity = tabelaExploracoes.Cast<ExploracaoDeImovelRuralEntity>().Where(p => p.IdImovel == imovel.Id).ToDictionary(p => p.Id);
            foreach (var exploracao in imovel.Exploracoes)
            {
                if (exploracao.Id == 0)
                {
                    var exploracaoEntity = new ExploracaoDeImovelRuralEntity();
                    adapta(exploracao, exploracaoEntity);
                    exploracaoEntity.PropertyChanged += exploracao.EntityChanged;
                    exploracao.PropertyChanged += exploracaoEntity.BOChanged;
                    tabelaExploracoes.InsertOnSubmit(exploracaoEntity);
                }
                else
                {
                    if (!exploracoesEntity.ContainsKey(exploracao.Id))
                        throw new Exception(string.Format("Exploração {0} não encontrada!", exploracao.Id));
                    var exploracaoEntity = exploracoesEntity[exploracao.Id];
                    exploracoesEntity.Remove(exploracao.Id);
                    adapta(exploracao, exploracaoEntity);
                    exploracaoEntity.PropertyChanged += exploracao.EntityChanged;
                }
            }
            if (exploracoesEntity.Values.Any())
                tabelaExploracoes.DeleteAllOnSubmit(exploracoesEntity.Values);
        }

        /// <summary>
        /// Id is never copied, so the entity keeps its own key. TimeStamp goes through the base
        /// helper Copia rather than a plain assignment.
        /// </summary>
        private void adapta(ImovelRuralBO bo, ImovelRuralEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.Bairro = bo.Bairro;
            entity.Caepf = bo.Caepf;
            entity.Cep = bo.Cep;
            entity.Complemento = bo.Complemento;
            entity.Endereco = bo.Endereco;
            entity.IdMunicipio = bo.IdMunicipio;
            entity.IdInscricaoEstadual = bo.IdInscricaoEstadual;
            entity.IsHabilitadoParaLancamentos = bo.IsHabilitadoParaLancamentos;
            entity.IsImovelPrincipalDaInscricao = bo.IsImovelPrincipalDaInscricao;
            entity.Nirf = bo.Nirf;
            entity.Matricula = bo.Matricula;
            entity.Nome = bo.Nome;
            entity.Numero = bo.Numero;
        }

        /// <summary>
        /// Neither Id nor TimeStamp is copied here. IdImovel comes from the child BO itself, not
        /// from the property being saved.
        /// </summary>
        private void adapta(ImovelRuralBO.Contraparte bo, ContraparteDeImovelRuralEntity entity)
        {
            entity.Cnpj = bo.Cnpj;
            entity.CodigoDoTipo = bo.CodigoDoTipo;
            entity.Cpf = bo.Cpf;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdImovel = bo.IdImovel;
            entity.Natureza = bo.Natureza;
            entity.Nome = bo.Nome;
            entity.PercentagemDeParticipacao = bo.PercentagemDeParticipacao;
        }

        /// <summary>
        /// Like the counterparty overload, this leaves Id and TimeStamp on the entity as they were.
        /// </summary>
        private void adapta(ImovelRuralBO.Exploracao bo, ExploracaoDeImovelRuralEntity entity)
        {
            entity.CodigoDoTipoDeExploracao = bo.CodigoDoTipoDeExploracao;
            entity.DataFinal = bo.DataFinal;
            entity.DataInicial = bo.DataInicial;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdImovel = bo.IdImovel;
            entity.PercentagemDeParticipacao = bo.PercentagemDeParticipacao;
        }
    }
}
