/*
 * Assembles a full payroll-tax record: the header with its company name, its items, each item's
 * cost-center allocations, and the linked payable, payments, accounting provision and attached
 * documents. Three deferred query properties describe the tables. ConsultaTributo runs them
 * filtered by one tributo id, fills the nested lists, then calls other readers keyed by the origin
 * name "Tributo Sobre Folha" and the tributo's Id.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.entity;
namespace DataAccess.Reader
{
    public class TributoSobreFolhaReader : RepositoryBase
    {
        public IQueryable<TributoSobreFolhaDTO> QueryTributos
        {
            get
            {
                // Inner join with EmpresaEntity: a tributo whose IdEmpresa has no matching company
                // is not returned, so ConsultaTributo gives null for it.
                IQueryable<TributoSobreFolhaDTO> query =
                    from tributo in Db.GetTable<TributoSobreFolhaEntity>()
                    join empresa in Db.GetTable<EmpresaEntity>() on tributo.IdEmpresa equals empresa.Id
                    select new TributoSobreFolhaDTO
                    {
                        AnoDeCompetencia = tributo.AnoDeCompetencia
                        , DataDeLancamento = tributo.DataDeLancamento
                        , DataDeVencimento = tributo.DataDeVencimento
                        , IdEmpresa = tributo.IdEmpresa
                        , Id = tributo.Id
                        , MesDeCompetencia = tributo.MesDeCompetencia
                        , NomeDaEmpresa = empresa.Nome
                        , TimeStamp = tributo.TimeStamp
                        , Valor = tributo.Valor
                    };

                return query;
            }
        }

        public IQueryable<TributoSobreFolhaDTO.Item> QueryItens
        {
            // Plain projection of item rows with no join. Filtering by tributo and ordering are
            // left to the caller.
            get { return Db.GetTable<ItemDeTributoSobreFolhaEntity>().Select(item => new TributoSobreFolhaDTO.Item {
                Codigo = item.Codigo
                , DescontarDosVencimentos = item.DescontarDosVencimentos
                , Id = item.Id
                , IdTributoSobreFolha = item.IdTributoSobreFolha
                , TipoItemTributoSobreFolha = item.TipoItemTributoSobreFolha
                , Valor = item.Valor
            }); }
        }

        public IQueryable<TributoSobreFolhaDTO.Rateio> QueryRateios
        {
            get
            {
                // Two inner joins carry the owning item's IdTributoSobreFolha onto each
                // allocation, so all allocations of a tributo can be filtered in one query.
                // Allocations whose item or cost center has no matching row are dropped.
                IQueryable<TributoSobreFolhaDTO.Rateio> query =
                    from item in Db.GetTable<ItemDeTributoSobreFolhaEntity>()
                    join rateio in Db.GetTable<RateioDeItemDeTributoSobreFolhaEntity>() 
                        on item.Id equals rateio.IdItemDeTributoSobreFolha
                    join centroDeCustos in Db.GetTable<CentroDeCusto>() 
                        on rateio.IdCentroDeCustos equals centroDeCustos.Id
                    select new TributoSobreFolhaDTO.Rateio
                    {
                          Id = rateio.Id
                        , IdCentroDeCustos = rateio.IdCentroDeCustos
                        , IdItemDeTributoSobreFolha = rateio.IdItemDeTributoSobreFolha
                        , IdTributoSobreFolha = item.IdTributoSobreFolha
                        , NomeDoCentroDeCustos = centroDeCustos.Nome
                        , Valor = rateio.Valor
                    };
                return query;
            }
        }

        public TributoSobreFolhaDTO ConsultaTributo(Int32 idTributo)
        {
            IQueryable<TributoSobreFolhaDTO> queryTributo = QueryTributos.Where(t => t.Id == idTributo);
            // Returns null when no row matches, and the rest of the loading is skipped.
            TributoSobreFolhaDTO tributoSobreFolha = queryTributo.FirstOrDefault();

            if (tributoSobreFolha != null)
            {
                // Items come back ordered by Codigo, with Id breaking ties between equal codes.
                IOrderedQueryable<TributoSobreFolhaDTO.Item> queryItens = 
                    QueryItens
                        .Where(i => i.IdTributoSobreFolha == idTributo)
                        .OrderBy(i => i.Codigo)
                        .ThenBy(i => i.Id);

                tributoSobreFolha.Itens = queryItens.ToList();

                IQueryable<TributoSobreFolhaDTO.Rateio> queryRateios = 
                    QueryRateios.Where(r => r.IdTributoSobreFolha == idTributo);

                // All allocations of the tributo are read in one query and grouped by item id. For
                // example, allocations with item ids 7, 7 and 9 yield two groups: two entries
                // under 7 and one under 9.
                ILookup<Int32, TributoSobreFolhaDTO.Rateio> lookup = 
                    queryRateios.ToLookup((TributoSobreFolhaDTO.Rateio i) => i.IdItemDeTributoSobreFolha);

                foreach (TributoSobreFolhaDTO.Item item in tributoSobreFolha.Itens)
                {
                    // Indexing an ILookup with a key it lacks yields an empty sequence, so items
                    // without allocations get an empty Rateios list rather than null.
                    item.Rateios = lookup[item.Id].ToList();
                }

                tributoSobreFolha.ContaAPagar = new ContaAPagarReader().ConsultaContaAPagarDaOrigem("Tributo Sobre Folha", tributoSobreFolha.Id);
                // Payments are listed by the payable's Id, so this step must follow the payable
                // lookup above.
                tributoSobreFolha.Pagamentos = new PagamentoDeTituloReader().ListaPagamentos(tributoSobreFolha.ContaAPagar.Id);
                tributoSobreFolha.ProvisaoContabil = new LancamentoContabilReader().Consulta("Tributo Sobre Folha", tributoSobreFolha.Id);
                tributoSobreFolha.DocumentosAnexados = new DocumentosVinculadosReader().ListaDocumentosVinculados("Tributo Sobre Folha", tributoSobreFolha.Id);

                return tributoSobreFolha;
            }

            return null;
        }
    }
}
