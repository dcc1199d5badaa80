/*
 * Gathers one get-only property per repository, 39 in all, so a caller reaches every repository
 * through a single object. It also declares two methods that take no repository argument. The
 * using directive lets unqualified names resolve, but types declared in Domain.interfaces are
 * found first, because a namespace's own members take precedence over imported ones.
 */
using DataAccess.Repository;

namespace Domain.interfaces
{
    public interface IRepositorio
    {
        DataAccess.Repository.IAnimalRepository Animais { get; }
        DataAccess.Repository.IAnoAgricolaRepository AnosAgricolas { get; }
        DataAccess.Repository.IAutorizacaoDeLancamentoForaDoPrazoRepository AutorizacoesDeLancamentoForaDoPrazo { get; }
        DataAccess.Repository.ICentroDeCustoRepository CentrosDeCustos { get; }
        DataAccess.Repository.IClienteFornecedorRepository ClientesFornecedores { get; }
        DataAccess.Repository.ICoberturaRepository Coberturas { get; }
        /// <summary>
        /// Unqualified, so it resolves to the interface declared in Domain.interfaces, whose one
        /// query lists ConhecimentoDeTransporteBO items.
        /// </summary>
        IConhecimentoDeTransporteRepository ConhecimentosDeTransporte { get; }
        DataAccess.Repository.IContaContabilRepository ContasContabeis { get; }
        DataAccess.Repository.IContaCorrenteRepository ContasCorrentes { get; }
        DataAccess.Repository.IContaDeEmailRepository ContasDeEmails { get; }
        DataAccess.Repository.IContaIRPFRepository ContasIRPF { get; }
        DataAccess.Repository.IContratoDeVendaDeGraosRepository ContratosDeVendaDeGraos { get; }
        DataAccess.Repository.ICulturaRepository Culturas { get; }
        DataAccess.Repository.ICustoFabrilRacoesRepository CustosFabrisRacoes { get; }
        DataAccess.Repository.IEmpresaRepository Empresas { get; }
        DataAccess.Repository.IEventoDeFolhaDePagamentoRepository EventosDeFolhaDePagamento { get; }
        DataAccess.Repository.IFaturaRepository Faturas { get; }
        DataAccess.Repository.IFazendaRepository Fazendas { get; }
        DataAccess.Repository.IGranjaRepository Granjas { get; }
        DataAccess.Repository.IGrauDeContaContabilRepository GrausDeContasContabeis { get; }
        DataAccess.Repository.IImovelRuralRepository ImoveisRurais { get; }
        DataAccess.Repository.IInscricaoEstadualRepository InscricoesEstaduais { get; }
        DataAccess.Repository.IItemDeEstoqueRepository ItensDeEstoque { get; }
        DataAccess.Repository.IGrupoDeEstoqueRepository GruposDeEstoque { get; }
        DataAccess.Repository.IUnidadeDeMedidaRepository UnidadesDeMedida { get; }
        DataAccess.Repository.ILancamentoContabilRepository LancamentosContabeis { get; }
        DataAccess.Repository.ILavouraRepository Lavouras { get; }
        DataAccess.Repository.ILocalDeArmazenagemRepository LocaisDeArmazenagem { get; }
        DataAccess.Repository.IMoedaRepository Moedas { get; }
        DataAccess.Repository.IMovimentoDeEstoqueRepository MovimentosDeEstoque { get; }
        DataAccess.Repository.IParametroDeSistemaRepository ParametrosDeSistema { get; }
        DataAccess.Repository.IPermissaoPorFuncionalidadeRepository PermissoesPorFuncionalidade { get; }
        /// <summary>
        /// Resolves to Domain.interfaces.ISaldoDeEstoqueRepository, whose three queries return
        /// SaldoDeEstoqueBO lists. A same-named type imported from DataAccess.Repository would lose
        /// to it.
        /// </summary>
        ISaldoDeEstoqueRepository SaldosDeEstoque { get; }
        DataAccess.Repository.ITalhaoRepository Talhoes { get; }
        DataAccess.Repository.IUnidadeDeNegocioRepository UnidadesDeNegocio { get; }
        DataAccess.Repository.IUsuarioRepository Usuarios { get; }
        DataAccess.Repository.IValorDeMoedaRepository ValoresDeMoedas { get; }
        DataAccess.Repository.IVariedadeRepository Variedades { get; }
        DataAccess.Repository.IVersaoDeOrcamentoAgricolaRepository VersoesDeOrcamentosAgricolas { get; }

        /// <summary>
        /// Takes no arguments, so whatever it submits must already be held by the implementing
        /// object rather than passed in.
        /// </summary>
        void SubmitChanges();
        /// <summary>
        /// Accepts any sequence of business objects and returns nothing, so its effect shows only
        /// through the implementing object or the objects passed.
        /// </summary>
        void Associa(System.Collections.Generic.IEnumerable<Domain.BasicBO> bos);
    }
}
