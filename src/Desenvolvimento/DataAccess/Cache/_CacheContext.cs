/*
 * Groups one database's entity caches as settable properties and lets callers pick some by type
 * name to get their version info. Caches builds a fresh name-to-cache map on each read from the
 * properties that are set. ListaCacheInfos walks the requested names through that map and skips
 * unknown ones. For the company cache, the reported version comes from a repository query made at
 * call time instead of the stored one.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Repository;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class CacheContext
    {
        /// <summary>
        /// Each property stays null until assigned, and null ones are left out of Caches.
        /// </summary>
        public EmpresaCache Empresas { get; set; }
        public ElementoDeInterfaceCache ElementosDeInterface { get; set; }
        public PreferenciaDeUsuarioCache PreferenciasDeUsuarios { get; set; }
        public ContaContabilCache ContasContabeis { get; set; }
        public ContaIRPFCache ContasIRPF { get; set; }
        public ParametroDeSistemaCache ParametrosDeSistema { get; set; }
        public AnoAgricolaCache AnosAgricolas { get; set; }
        public UnidadeDeMedidaCache UnidadesDeMedida { get; set; }
        public GrupoDeEstoqueCache GruposDeEstoque { get; set; }
        public ItemDeEstoqueCache ItensDeEstoque { get; set; }
        public ContaCorrenteCache ContasCorrentes { get; set; }
        public UnidadeDeNegocioCache UnidadesDeNegocio { get; set; }
        public ClienteFornecedorCache ClientesFornecedores { get; set; }
        public LocalDeArmazenagemCache LocaisDeArmazenagem { get; set; }
        public MunicipioCache Municipios { get; set; }
        public UnidadeDaFederacaoCache UnidadesDaFederacao { get; set; }
        public ModeloDeDocumentoCache ModelosDeDocumentos { get; set; }
        public CategoriaDeClienteFornecedorCache CategoriasDeClientesFornecedores { get; set; }
        public TagCache Tags { get; set; }
        public FaixaDePrazoDePagamentoCache FaixasDePrazoDePagamento { get; set; }

        /// <summary>
        /// Keys come from GetType().Name, so a cache class's own name, such as "EmpresaCache", is
        /// what callers must ask for. A new dictionary is built on each access, so changing it does
        /// not affect the properties.
        /// </summary>
        public Dictionary<string, CacheBase> Caches
        {
            get
            {
                var dictionary = new Dictionary<string, CacheBase>();
                if (Empresas != null) dictionary.Add(Empresas.GetType().Name, Empresas);
                if (LocaisDeArmazenagem != null) dictionary.Add(LocaisDeArmazenagem.GetType().Name, LocaisDeArmazenagem);
                if (ElementosDeInterface != null) dictionary.Add(ElementosDeInterface.GetType().Name, ElementosDeInterface);
                if (PreferenciasDeUsuarios != null) dictionary.Add(PreferenciasDeUsuarios.GetType().Name, PreferenciasDeUsuarios);
                if (ContasContabeis != null) dictionary.Add(ContasContabeis.GetType().Name, ContasContabeis);
                if (ParametrosDeSistema != null) dictionary.Add(ParametrosDeSistema.GetType().Name, ParametrosDeSistema);
                if (AnosAgricolas != null) dictionary.Add(AnosAgricolas.GetType().Name, AnosAgricolas);
                if (UnidadesDeMedida != null) dictionary.Add(UnidadesDeMedida.GetType().Name, UnidadesDeMedida);
                if (GruposDeEstoque != null) dictionary.Add(GruposDeEstoque.GetType().Name, GruposDeEstoque);
                if (ItensDeEstoque != null) dictionary.Add(ItensDeEstoque.GetType().Name, ItensDeEstoque);
                if (ContasCorrentes != null) dictionary.Add(ContasCorrentes.GetType().Name, ContasCorrentes);
                if (UnidadesDeNegocio != null) dictionary.Add(UnidadesDeNegocio.GetType().Name, UnidadesDeNegocio);
                if (ClientesFornecedores != null) dictionary.Add(ClientesFornecedores.GetType().Name, ClientesFornecedores);
                if (Municipios != null) dictionary.Add(Municipios.GetType().Name, Municipios);
                if (ModelosDeDocumentos != null) dictionary.Add(ModelosDeDocumentos.GetType().Name, ModelosDeDocumentos);
                if (CategoriasDeClientesFornecedores != null) dictionary.Add(CategoriasDeClientesFornecedores.GetType().Name, CategoriasDeClientesFornecedores);
                if (Tags != null) dictionary.Add(Tags.GetType().Name, Tags);
                if (FaixasDePrazoDePagamento != null) dictionary.Add(FaixasDePrazoDePagamento.GetType().Name, FaixasDePrazoDePagamento);
                return dictionary;
            }
        }

        public List<CacheInfoDTO> ListaCacheInfos(IEnumerable<string> cacheNames)
        {
            var cacheInfos = new List<CacheInfoDTO>();
            // Caches is read once into a local, since each property read builds a new dictionary.
            var caches = Caches;
            foreach (var cacheName in cacheNames)
            {
                // Names with no matching non-null cache are skipped silently, so the result can be
                // shorter than the request.
                if (!caches.ContainsKey(cacheName)) continue;

                var cache = caches[cacheName];
                var cacheInfo = cache.CacheInfo.Clone();
                // Only the company entry gets its version recomputed here; the other caches report
                // the version stored when they were built or last changed.
                if (cacheName == "EmpresaCache") cacheInfo.Versao = calculaCacheVersionEmpresas();
                cacheInfos.Add(cacheInfo);
            }
            return cacheInfos;
        }

        /// <summary>
        /// Loads all companies through a new EmpresaRepository on every call. It returns the
        /// largest converted TimeStamp, or 0 when none exist, the same rule EmpresaCache uses.
        /// </summary>
        private long calculaCacheVersionEmpresas()
        {
            var empresaRepository = new EmpresaRepository();
            var listaEmpresas = empresaRepository.ListaEmpresas();
            return listaEmpresas.Any()
                ? listaEmpresas.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }
}
