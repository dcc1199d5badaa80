/*
 * Builds one transfer object for insumo applications by filling its lists from database tables and
 * from a repository. ListaAplicacoes is the entry point: it fills the shared field aplicacoes one
 * list at a time, and the private list methods read tables through Db. The call order matters
 * because ListaAnosAgricolas reads aplicacoes.Lavouras rather than a table, so the lavouras must
 * be loaded first. Each call refills and returns the same instance, so an earlier result is
 * overwritten by a later call.
 */
namespace DataAccess.Reader
{
    using Domain.interfaces;
    using MobileDataTransfer.DTO;
    using System.Collections.Generic;
    using System.Linq;
    using DataAccess.Context;
    using DataAccess.Entity;
    using Constants.VO;

    public partial class AplicacoesDeInsumosMDTOReader : BasicReader
    {
        /// <summary>
        /// Fills every list of the shared aplicacoes field and returns that same object. Keep
        /// Lavouras assigned before AnosAgricolas, or the years are taken from an empty or old
        /// list.
        /// </summary>
        public AplicacoesDeInsumosMDTO ListaAplicacoes()
        {

            aplicacoes.Aplicacoes = ListaAplicacoesDeInsumos();
            aplicacoes.Lavouras = ListaLavouras();
            aplicacoes.Estoques = ListaEstoques();
            aplicacoes.ComprasAReceber = ListaComprasAReceber();
            aplicacoes.AnosAgricolas = ListaAnosAgricolas();
            aplicacoes.Fazendas = ListaFazendas();
            aplicacoes.Talhoes = ListaTalhoes();
            aplicacoes.Culturas = ListaCulturas();
            aplicacoes.Variedades = ListaVariedades();
            aplicacoes.LocaisDeArmazenagem = ListaLocaisDeArmazenagem();
            aplicacoes.ItensDeEstoque = ListaItensDeEstoque();
            aplicacoes.UnidadesDeMedida = ListaUnidadesDeMedida();


            return aplicacoes;
        }

        /// <summary>
        /// Supplies the ids of the allowed storage locations to ListaLocaisDeArmazenagem.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Shared result object. One instance per reader, reused on every call to ListaAplicacoes.
        /// </summary>
        private readonly AplicacoesDeInsumosMDTO aplicacoes = new AplicacoesDeInsumosMDTO();

        /// <summary>
        /// Derives the agricultural years from the lavouras already loaded, with one entry per
        /// distinct pair of id and name. For example, lavouras with pairs (1,"A"), (1,"A") and
        /// (2,"B") give two years. The same id under two different names gives two entries.
        /// </summary>
        private List<AplicacoesDeInsumosMDTO.AnoAgricola> ListaAnosAgricolas()
        {
            var anosAgricolas = from lavoura in aplicacoes.Lavouras
                                group lavoura by new { lavoura.IdAnoAgricola, lavoura.NomeDoAnoAgricola } into grupo
                                select new AplicacoesDeInsumosMDTO.AnoAgricola
                                {
                                    Id = grupo.Key.IdAnoAgricola,
                                    Nome = grupo.Key.NomeDoAnoAgricola,
                                };
            return anosAgricolas.ToList();
        }
        private List<AplicacoesDeInsumosMDTO.Fazenda> ListaFazendas()
        {
            // Only farms whose integer flag Ativa equals 1 are included.
            var fazendas = from fazenda in Db.GetTable<Domain.entity.Fazenda>()
                           where fazenda.Ativa == 1
                           select new AplicacoesDeInsumosMDTO.Fazenda
                           {
                               Id = fazenda.Id,
                               Nome = fazenda.Nome,
                           };
            return fazendas.ToList();
        }
        private List<AplicacoesDeInsumosMDTO.Cultura> ListaCulturas()
        {
            var culturas = from cultura in Db.GetTable<CulturaEntity>()
                           where cultura.Ativo == true
                           select new AplicacoesDeInsumosMDTO.Cultura 
                           {
                               Id = cultura.Id,
                               Nome = cultura.Nome,
                           };
            return culturas.ToList();
        }
        private List<AplicacoesDeInsumosMDTO.Variedade> ListaVariedades()
        {
            var culturas = Db.GetTable<CulturaEntity>();
            var variedades = Db.GetTable<VariedadeEntity>();
            // The inner join with the active filter on both sides keeps a variety only if it and
            // its culture are both active. An active variety of an inactive culture is left out.
            var variedadesAtivas = from cultura in culturas
                                   join variedade in variedades 
                                   on cultura.Id equals variedade.IdCultura
                                   where cultura.Ativo == true && variedade.Ativo == true
                                   select new AplicacoesDeInsumosMDTO.Variedade
                                   {
                                       Id = variedade.Id,
                                       IdCultura = variedade.IdCultura,
                                       Nome = variedade.Nome,
                                   };
            return variedadesAtivas.ToList();
        }


        private List<AplicacoesDeInsumosMDTO.LocalDeArmazenagem> ListaLocaisDeArmazenagem()
        {
            // The allowed ids are read before the query and used in a Contains filter, so an empty
            // id list gives no storage locations.
            var idsLocaisPermitidos = repositorio.LocaisDeArmazenagem.ListaIdsDosLocaisPermitidos();
            var locaisDeArmazenagem = from localDeArmazenagem in Db.GetTable<LocalDeArmazenagemEntity>()
                                      where idsLocaisPermitidos.Contains(localDeArmazenagem.Id)
                                      select new AplicacoesDeInsumosMDTO.LocalDeArmazenagem
                                      {
                                          Id = localDeArmazenagem.Id,
                                          Nome = localDeArmazenagem.Nome,
                                          IsArmazenaCombustiveis = localDeArmazenagem.ArmazenaCombustivel,
                                          IsArmazenaInsumos = localDeArmazenagem.ArmazenaInsumos,
                                      };
            return locaisDeArmazenagem.ToList();
        }
        private List<AplicacoesDeInsumosMDTO.ItemDeEstoque> ListaItensDeEstoque()
        {
            // Keeps only active items whose type is Insumo or Combustivel. ListaUnidadesDeMedida
            // must use this same filter so that the units sent match these items.
            var itensDeEstoque = from item in Db.GetTable<ItemDeEstoqueEntity>()
                                 where item.Ativo && (item.IdTipo == TipoDeEstoqueVO.Insumo.Id || item.IdTipo == TipoDeEstoqueVO.Combustivel.Id)
                                 select new AplicacoesDeInsumosMDTO.ItemDeEstoque
                                 {
                                     Id = item.Id,
                                     IdUnidadeDeMedida = item.IdUnidade,
                                     Nome = item.Nome,
                                 };
            return itensDeEstoque.ToList();
        }
        private List<AplicacoesDeInsumosMDTO.UnidadeDeMedida> ListaUnidadesDeMedida()
        {
            // Lists only the units used by the items kept in ListaItensDeEstoque, found by joining
            // on IdUnidade. Grouping by id and abbreviation removes repeats. For example, three
            // items that share unit 4 give a single entry for unit 4.
            var unidadesDeMedida = from item in Db.GetTable<ItemDeEstoqueEntity>()
                                   join unidade in Db.GetTable<UnidadeDeMedidaEntity>()
                                   on item.IdUnidade equals unidade.Id
                                   where item.Ativo && (item.IdTipo == TipoDeEstoqueVO.Insumo.Id || item.IdTipo == TipoDeEstoqueVO.Combustivel.Id)
                                   group unidade by new { unidade.Id, unidade.Abreviatura } into grupo
                                   select new AplicacoesDeInsumosMDTO.UnidadeDeMedida
                                   {
                                       Abreviatura = grupo.Key.Abreviatura,
                                       Id = grupo.Key.Id,
                                   };
            return unidadesDeMedida.ToList();
        }
    }
}
