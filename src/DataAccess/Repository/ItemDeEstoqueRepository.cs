using DataAccess.Cache;
using DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;
using System.Data.Linq;
using System.Data.Common;
using Domain.interfaces;
using Domain;
using Constants.VO;

namespace DataAccess.Repository
{
    public class ItemDeEstoqueRepository : RepositoryBase, IItemDeEstoqueRepository
    {
        // propriedades
        /// <summary>
        /// Busca a tabela de itens do banco atual
        /// </summary>
        public IQueryable<ItemDeEstoqueBO> QueryItens
        {
            get
            {
                return
                    from item in Db.GetTable<ItemDeEstoqueEntity>()
                    select new ItemDeEstoqueBO
                    {
                        // Each *Original field gets the same column as its current counterpart.
                        // This keeps the value as loaded, for comparison after the BO is edited.
                        AliquotaIcms = item.AliquotaIcms,
                        Aplicacao = item.Aplicacao,
                        Ativo = item.Ativo,
                        Cest = item.Cest,
                        CestOriginal = item.Cest,
                        Codigo = item.Codigo,
                        CodigoExcecaoIpi = item.CodigoExcecaoIpi,
                        CodigoExcecaoIpiOriginal = item.CodigoExcecaoIpi,
                        CodigoNcm = item.CodigoNcm,
                        CodigoNcmOriginal = item.CodigoNcm,
                        CodigoSped = item.CodigoSped,
                        ControlarEstoquePorLote = item.ControlarEstoquePorLote,
                        DeduzirDescontos = item.DeduzirDescontos,
                        ExigeRequisicao = item.ExigeRequisicao,
                        GTIN = item.GTIN,
                        GTINOriginal = item.GTIN,
                        Id = item.Id,
                        IdCultura = item.IdCultura,
                        IdGrupo = item.IdGrupo,
                        IdServicoISS = item.IdServicoISS,
                        IdTipo = item.IdTipo, // nunca vai ser nulo, pois sempre vai existir o tipo de estoque correspondente ao id.
                        IdUnidade = item.IdUnidade, //"
                        IdUnidadeDeMedidaTributavel = item.IdUnidadeDeMedidaTributavel,
                        Nome = item.Nome,
                        OrigemMercadoria = item.OrigemMercadoria,
                        OrigemMercadoriaOriginal = item.OrigemMercadoria,
                        PesagemHabilitada = item.PesagemHabilitada,
                        PesagemObrigatoria = item.PesagemObrigatoria,
                        PrecoReferenciaDescontoFrete = item.PrecoReferenciaDescontoFrete,
                        ReferenciaAlternativa = item.ReferenciaAlternativa,
                        TimeStamp = item.TimeStamp,
                        InfoCombustivel = // carrega as informações de combustível quando for do tipo combustível.
                            item.IdTipo != TipoDeEstoqueVO.Combustivel.Id ? null : new ItemDeEstoqueBO.InfoCombustivelBO()
                            {
                                AliquotaIcmsAdRem = item.AliquotaIcmsAdRem,
                                CodigoAnp = item.CodigoAnp,
                                NomeAnp = item.NomeAnp
                            }
                    };
            }
        }
        /// <summary>
        /// Variável de controle dos caches de itens de estoque das empresas
        /// </summary>
        public IItemDeEstoqueCache Cache
        {
            get
            {
                // There is one cache per database name. It is built from QueryItens on first
                // access and reused afterwards; Salva and Exclui do not refresh it.
                CacheContext context = CacheProvider.RecuperaCache(Db.Connection.Database);
                if (context.ItensDeEstoque != null)
                    return context.ItensDeEstoque;
                context.ItensDeEstoque = new ItemDeEstoqueCache(this.QueryItens);
                return context.ItensDeEstoque;
            }
        }

        // funções que retornam listas de itens

        /// <summary>
        /// Busca a lista de todos os itens no cache ordenados pelo nome
        /// </summary>
        public List<ItemDeEstoqueBO> Lista()
        {
            // Sorting is done in memory over the cached items.
            return this.Cache.Itens.OrderBy(delegate(ItemDeEstoqueBO i) { return i.Nome; }).ToList();
        }
        public List<ItemDeEstoqueBO> Lista(IEnumerable<int> idsItens)
        {
            // Ids not in the cache are omitted, even if the row exists in the database.
            var lista =
                from item in this.Cache.Itens
                where idsItens.Contains(item.Id)
                orderby item.Nome
                select item;
            return lista.ToList();
        }
        public List<ItemDeEstoqueBO> ListaItensDosGrupos(IEnumerable<int> idsGrupos)
        {
            var lista =
                from item in this.Cache.Itens
                where idsGrupos.Contains(item.IdGrupo)
                orderby item.Nome
                select item;
            return lista.ToList();
        }
        // fim de funções de lista de itens

        // funções que retornam apenas um item

        /// <summary>
        /// Busca no cache o item com o id informado
        /// </summary>
        public ItemDeEstoqueBO Consulta(int idItem)
        {
            // Returns null when the id is not cached, even if the database has the item.
            return this.Cache.ItensPorId.ContainsKey(idItem) ? this.Cache.ItensPorId[idItem] : null;
        }

        /// <summary>
        /// Busca apenas um item no banco de dados mesmo que ele não esteja no cache. 
        /// Isso é útil para evitar recursão de funções que buscam os itens do cache,
        /// em outras palavras serve para quando estiver tentando carregar o cache...
        /// </summary>
        public ItemDeEstoqueBO ConsultaSemUsarCache(int idItem)
        {
            // Reads the database on every call.
            return this.QueryItens.FirstOrDefault(i => i.Id == idItem);
        }

        // fim de funções que retornam apenas um item

        /// <summary>
        /// Salva um item de estoque
        /// </summary>
        public void Salva(ItemDeEstoqueBO item)
        {
            // copia os dados do bo para o entity
            Action<ItemDeEstoqueEntity> preencheEntity = delegate(ItemDeEstoqueEntity destino)
            {
                destino.AliquotaIcms = item.AliquotaIcms;
                // Without InfoCombustivel the fuel fields are written as zero or null, so saving a
                // non-fuel item clears any fuel data already stored.
                destino.AliquotaIcmsAdRem = item.InfoCombustivel?.AliquotaIcmsAdRem ?? decimal.Zero;
                destino.Aplicacao = item.Aplicacao;
                destino.Ativo = item.Ativo;
                destino.Cest = item.Cest;
                destino.Codigo = item.Codigo;
                destino.CodigoAnp = item.InfoCombustivel?.CodigoAnp;
                destino.CodigoExcecaoIpi = item.CodigoExcecaoIpi;
                destino.CodigoNcm = item.CodigoNcm;
                destino.CodigoSped = item.CodigoSped;
                destino.ControlarEstoquePorLote = item.ControlarEstoquePorLote;
                destino.DeduzirDescontos = item.DeduzirDescontos;
                destino.ExigeRequisicao = item.ExigeRequisicao;
                destino.GTIN = item.GTIN;
                // Id 0 for a new item; the insert branch below relies on that value.
                destino.Id = item.Id;
                destino.IdCultura = item.IdCultura;
                destino.IdGrupo = item.IdGrupo;
                destino.IdServicoISS = item.IdServicoISS;
                destino.IdTipo = item.IdTipo;
                destino.IdUnidade = item.IdUnidade;
                destino.IdUnidadeDeMedidaTributavel = item.IdUnidadeDeMedidaTributavel;
                destino.Nome = item.Nome;
                destino.NomeAnp = item.InfoCombustivel?.NomeAnp;
                destino.OrigemMercadoria = item.OrigemMercadoria;
                destino.PesagemHabilitada = item.PesagemHabilitada;
                destino.PesagemObrigatoria = item.PesagemObrigatoria;
                destino.PrecoReferenciaDescontoFrete = item.PrecoReferenciaDescontoFrete;
                destino.ReferenciaAlternativa = item.ReferenciaAlternativa;
                this.Copia(item.TimeStamp, destino.TimeStamp);
            };

            // checa se o item já está persistido no banco de dados
            if (item.Id == 0) // item não persistido ainda, logo insere
            {
                ItemDeEstoqueEntity entity = new ItemDeEstoqueEntity();
                preencheEntity(entity);
                Db.GetTable<ItemDeEstoqueEntity>().InsertOnSubmit(entity);
                // inscreve o bo no evento de change do entity
                entity.PropertyChanged += item.EntityChanged;
            }
            else // item já persistido, logo atualiza
            {
                ItemDeEstoqueEntity entity = (from i in Db.GetTable<ItemDeEstoqueEntity>().Cast<ItemDeEstoqueEntity>()  
                                              where i.Id == item.Id
                                              select i).FirstOrDefault();
                // A nonzero Id with no row throws instead of inserting.
                if (entity == null)
                    throw new Exception(String.Format("Item de estoque {0} não encontrado!", item.Id));
                preencheEntity(entity);
                // inscreve o bo no evento de change do entity
                entity.PropertyChanged += item.EntityChanged;
            }
        }
        public void Salva(IEnumerable<ItemDeEstoqueBO> itens)
        {
            // Stops at the first item that fails. Items saved before it stay queued.
            foreach (ItemDeEstoqueBO item in itens)
                this.Salva(item);
        }
        public void Exclui(int idItem)
        {
            ItemDeEstoqueEntity entity = (from i in Db.GetTable<ItemDeEstoqueEntity>().Cast<ItemDeEstoqueEntity>()  
                                          where i.Id == idItem
                                          select i).FirstOrDefault();
            // Throws when the id is missing; the deletion is only queued.
            if (entity == null)
                throw new Exception(String.Format("Item {0} não encontrado!", idItem));
            Db.GetTable<ItemDeEstoqueEntity>().DeleteOnSubmit(entity);
        }

    }
}
