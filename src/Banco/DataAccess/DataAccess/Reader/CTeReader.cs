/*
 * Builds CTe DTOs with their child records from LINQ to SQL tables. Each Query property projects
 * one entity table into its DTO as a deferred IQueryable, so filters that callers add still run in
 * the database. ConsultaCTe loads one CTe and then queries each child table by its id. ListaCTes
 * loads many CTes, fetches each child table in one query and groups the rows by parent id with a
 * lookup. Transport units sit one level deeper, so the NFe and NF lists must be filled before
 * their ids can be used to fetch units.
 */
using DataAccess.Entity;
using DataTransfer.DTO.CTeDTO;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public partial class CTeReader : Repository.RepositoryBase
    {
        #region Queryables

        /// <summary>
        /// Value components of a CTe. The query runs only when it is enumerated, for example by
        /// AddRange or ToLookup in the methods below.
        /// </summary>
        public IQueryable<ComponentesDeValorDTO> QueryComponentesDoValor
        {
            get
            {
                return this.Db.GetTable<ComponenteDeValorDeCTeEntity>().Select(componente => new ComponentesDeValorDTO()
                {
                    Id = componente.Id,
                    IdCTe = componente.IdCTe,
                    Nome = componente.Nome,
                    Valor = componente.Valor
                });
            }
        }

        public IQueryable<QuantidadeDeCargaDTO> QueryQuantidades
        {
            get
            {
                return this.Db.GetTable<QuantidadeDeCargaDeCTeEntity>().Select(quantidade => new QuantidadeDeCargaDTO()
                {
                    Id = quantidade.Id,
                    IdCTe = quantidade.IdCTe,
                    CodigoDaUnidadeDeMedida = quantidade.CodigoDaUnidadeDeMedida,
                    Quantidade = quantidade.Quantidade,
                    TipoDaMedida = quantidade.TipoDaMedida,
                    ValorAverbado = quantidade.ValorAverbado
                });
            }
        }

        /// <summary>
        /// UnidadesDeTransporte starts as an empty list because this projection does not join the
        /// units table; ConsultaCTe and ListaCTes replace it afterwards.
        /// </summary>
        public IQueryable<NFeDTO> QueryNFes
        {
            get
            {
                return this.Db.GetTable<NFeDeCTeEntity>().Select(nfe => new NFeDTO
                {
                    Id = nfe.Id,
                    IdCTe = nfe.IdCTe,
                    ChaveDeAcesso = nfe.ChaveDeAcesso,
                    DataPrevistaDeEntrega = nfe.DataPrevistaDeEntrega,
                    PinSuframa = nfe.PinSuframa,
                    UnidadesDeTransporte = new List<UnidadeDeTransporteDeNFeDTO>()
                });
            }
        }

        /// <summary>
        /// As in QueryNFes, the units are left empty here and attached later by NF id.
        /// </summary>
        public IQueryable<NFDTO> QueryNFs
        {
            get
            {
                return this.Db.GetTable<NFDeCTeEntity>().Select(nf => new NFDTO
                {
                    Id = nf.Id,
                    IdCTe = nf.IdCTe,
                    CfopPredominante = nf.CfopPredominante,
                    DataDeEmissao = nf.DataDeEmissao,
                    DataPrevistaDeEntrega = nf.DataPrevistaDeEntrega,
                    ModeloDaNF = nf.ModeloDaNF,
                    Numero = nf.Numero,
                    NumeroDoRomaneio = nf.NumeroDoRomaneio,
                    NumeroDoPedido = nf.NumeroDoPedido,
                    PesoTotalEmKg = nf.PesoTotalEmKg,
                    PinSuframa = nf.PinSuframa,
                    Serie = nf.Serie,
                    UnidadesDeTransporte = new List<UnidadeDeTransporteDeNFDTO>(),
                    ValorBcIcms = nf.ValorBcIcms,
                    ValorBcIcmsSt = nf.ValorBcIcmsSt,
                    ValorIcms = nf.ValorIcms,
                    ValorIcmsSt = nf.ValorIcmsSt,
                    ValorTotalDaNota = nf.ValorTotalDaNota,
                    ValorTotalDosProdutos = nf.ValorTotalDosProdutos
                });
            }
        }

        /// <summary>
        /// Rows are keyed by IdNFeDeCTe, the id of the NFe row, not of the CTe, and the entity
        /// column TipoDeUnidade maps to Tipo.
        /// </summary>
        public IQueryable<UnidadeDeTransporteDeNFeDTO> QueryUnidadesDeTransporteDeNFes
        {
            get
            {
                return this.Db.GetTable<UnidadeDeTransporteDeNFeDeCTeEntity>().Select(unidade => new UnidadeDeTransporteDeNFeDTO()
                {
                    Id = unidade.Id,
                    IdNFeDeCTe = unidade.IdNFeDeCTe,
                    Identificacao = unidade.Identificacao,
                    NumerosDosLacres = unidade.NumerosDosLacres,
                    Tipo = unidade.TipoDeUnidade
                });
            }
        }

        /// <summary>
        /// Keyed by IdNFDeCTe, the NF row id, in the same way as the NFe version.
        /// </summary>
        public IQueryable<UnidadeDeTransporteDeNFDTO> QueryUnidadesDeTransporteDeNFs
        {
            get
            {
                return this.Db.GetTable<UnidadeDeTransporteDeNFDeCTeEntity>().Select(unidade => new UnidadeDeTransporteDeNFDTO()
                {
                    Id = unidade.Id,
                    IdNFDeCTe = unidade.IdNFDeCTe,
                    Identificacao = unidade.Identificacao,
                    NumerosDosLacres = unidade.NumerosDosLacres,
                    Tipo = unidade.TipoDeUnidade
                });
            }
        }
        #endregion

        /// <summary>
        /// Returns null when no CTe has the given id. The child queries run only when one is found,
        /// and each is its own round trip.
        /// </summary>
        public CTeDTO ConsultaCTe(int idCTe)
        {
            CTeDTO cte = this.QueryCTes.FirstOrDefault(c => c.Id == idCTe);
            if (cte != null)
            {
                // AddRange enumerates the filtered IQueryable, which runs the query at this point.
                cte.ValoresDaPrestacaoDeServico.Componentes.AddRange(this.QueryComponentesDoValor.Where(c => c.IdCTe == idCTe));

                cte.Carga.Quantidades.AddRange(this.QueryQuantidades.Where(c => c.IdCTe == idCTe));

                cte.Documentos.NFes.AddRange(this.QueryNFes.Where(n => n.IdCTe == idCTe));

                // Taken after the NFes are added, so the list holds exactly the NFe ids of this
                // CTe.
                List<int> idsNFes = cte.Documentos.NFes.Select(n => n.Id).ToList();
                // Contains on a local list becomes an IN clause, so the units for all NFes come
                // back in one query instead of one per NFe.
                ILookup<int, UnidadeDeTransporteDeNFeDTO> unidadesDeTransporteDeNFe = this.QueryUnidadesDeTransporteDeNFes.Where(u => idsNFes.Contains(u.IdNFeDeCTe)).ToLookup(u => u.IdNFeDeCTe);
                foreach (var nfe in cte.Documentos.NFes)
                {
                    // A lookup returns an empty sequence for a key it lacks, so an NFe with no
                    // units gets an empty list rather than null.
                    nfe.UnidadesDeTransporte = unidadesDeTransporteDeNFe[nfe.Id].ToList();
                }

                // NFs use the same two steps as NFes: load the NFs, then fetch their units in one
                // query by NF id.
                cte.Documentos.NFs.AddRange(this.QueryNFs.Where(n => n.IdCTe == idCTe));

                List<int> idsNFs = cte.Documentos.NFs.Select(n => n.Id).ToList();
                ILookup<int, UnidadeDeTransporteDeNFDTO> unidadesDeTransporteDeNF = this.QueryUnidadesDeTransporteDeNFs.Where(u => idsNFs.Contains(u.IdNFDeCTe)).ToLookup(u => u.IdNFDeCTe);
                foreach (var nf in cte.Documentos.NFs)
                {
                    nf.UnidadesDeTransporte = unidadesDeTransporteDeNF[nf.Id].ToList();
                }

                cte.Cobranca.Duplicatas.AddRange(this.QueryDuplicatas.Where(d => d.IdCTe == idCTe));
            }

            return cte;
        }
        
        /// <summary>
        /// Select que retorna uma lista de CTEs a partir de uma lista de Ids de CTEs
        /// </summary>
        /// <returns>List de CTEs</returns>
        public List<CTeDTO> ListaCTes(IEnumerable<int> idsCTes)
        {
            // A duplicated id in idsCTes still yields one CTe, because the filter is a membership
            // test. An empty input gives an empty list, and the loops below add nothing. Each
            // child table below is read with one query for the whole batch.
            List<CTeDTO> ctes = this.QueryCTes.Where(c => idsCTes.Contains(c.Id)).ToList();

            // Indexing componentesDeValor with a CTe id that has no components yields an empty
            // sequence, so AddRange adds nothing.
            ILookup<int, ComponentesDeValorDTO> componentesDeValor = this.QueryComponentesDoValor.Where(c => idsCTes.Contains(c.IdCTe)).ToLookup(c => c.IdCTe);
            foreach (var cte in ctes)
            {
                cte.ValoresDaPrestacaoDeServico.Componentes.AddRange(componentesDeValor[cte.Id]);
            }

            ILookup<int, QuantidadeDeCargaDTO> quantidadesDeCarga = this.QueryQuantidades.Where(q => idsCTes.Contains(q.IdCTe)).ToLookup(q => q.IdCTe);
            foreach (var cte in ctes)
            {
                cte.Carga.Quantidades.AddRange(quantidadesDeCarga[cte.Id]);
            }

            // Example: CTes 1 and 2, with NFes 10 and 11 under CTe 1 and NFe 12 under CTe 2, give
            // idsNFes [10, 11, 12]. If units exist only for 10 and 12, NFe 11 ends with an empty
            // list.
            ILookup<int, NFeDTO> nfes = this.QueryNFes.Where(n => idsCTes.Contains(n.IdCTe)).ToLookup(n => n.IdCTe);
            List<int> idsNFes = new List<int>();
            foreach (var cte in ctes)
            {
                cte.Documentos.NFes.AddRange(nfes[cte.Id]);
                // The lookup is held in memory, so reading nfes[cte.Id] twice causes no extra
                // query.
                idsNFes.AddRange(nfes[cte.Id].Select(n => n.Id));
            }
            // Runs after the loop above has gathered idsNFes; moving it earlier would query with
            // an empty id list.
            ILookup<int, UnidadeDeTransporteDeNFeDTO> unidadesDeNFe = this.QueryUnidadesDeTransporteDeNFes.Where(u => idsNFes.Contains(u.IdNFeDeCTe)).ToLookup(u => u.IdNFeDeCTe);
            foreach (var cte in ctes)
            {
                foreach (var nfe in cte.Documentos.NFes)
                {
                    nfe.UnidadesDeTransporte = unidadesDeNFe[nfe.Id].ToList();
                }
            }
            
            // NFs follow the same batch pattern as NFes.
            ILookup<int, NFDTO> nfs = this.QueryNFs.Where(n => idsCTes.Contains(n.IdCTe)).ToLookup(n => n.IdCTe);
            List<int> idsNFs = new List<int>();
            foreach (var cte in ctes)
            {
                cte.Documentos.NFs.AddRange(nfs[cte.Id]);
                idsNFs.AddRange(nfs[cte.Id].Select(n => n.Id));
            }
            // Must come after the loop above has filled idsNFs.
            ILookup<int, UnidadeDeTransporteDeNFDTO> unidades = this.QueryUnidadesDeTransporteDeNFs.Where(u => idsNFs.Contains(u.IdNFDeCTe)).ToLookup(u => u.IdNFDeCTe);
            foreach (var cte in ctes)
            {
                foreach (var nf in cte.Documentos.NFs)
                {
                    nf.UnidadesDeTransporte = unidades[nf.Id].ToList();
                }
            }

            // Duplicatas are grouped per CTe the same way, and a CTe without any gets no entries
            // added.
            ILookup<int, DuplicataDTO> duplicatasByCte = this.QueryDuplicatas.Where(d => idsCTes.Contains(d.IdCTe)).ToLookup(d => d.IdCTe);
            foreach (var cte in ctes)
            {
                cte.Cobranca.Duplicatas.AddRange(duplicatasByCte[cte.Id]);
            }

            return ctes;
        }
    }
}
