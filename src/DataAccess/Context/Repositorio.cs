/*
 * Hands out one data repository per domain entity and forwards saves to a shared database context.
 * Each repository is created the first time it is asked for and is then reused. Every repository
 * property follows the same pattern. A private field starts out null. The getter builds the
 * repository with its parameterless constructor on the first read, stores it, and returns that
 * same instance on every later read. The class holds no connection or context of its own.
 * DatabaseName and SubmitChanges reach the database through WorkingUnit.GetDb() each time they
 * run, so they act on whatever that call returns at that moment. SubmitChanges turns failures into
 * exceptions with short Portuguese messages, and Associa attaches this instance to business
 * objects that have no repository yet.
 */
using DataAccess.Repository;
using Domain;
using Domain.interfaces;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Context
{
    /// <summary>
    /// Implements IRepositorio with one lazily created repository per entity, plus a save helper
    /// and an association helper. Every cache is an instance field, so two Repositorio objects
    /// never share their repositories; each builds its own on demand.
    /// </summary>
    public class Repositorio : IRepositorio
    {
        /// <summary>
        /// Each private field below is the cache behind the property of the same name further down.
        /// It stays null until that property is first read. After that, nothing in this class
        /// clears or reassigns it, so the repository it holds lives as long as this Repositorio
        /// object.
        /// </summary>
        private ITransferenciaEntreContasRepository transferenciasEntreContas;
        private IContaCorrenteRepository contasCorrentes;
        private IContaIRPFRepository contasIRPF;
        private IMovimentacaoFinanceiraRepository movimentacoesFinanceiras;
        private IAnoAgricolaRepository anosAgricolas;
        private IContaContabilRepository contasContabeis;
        private ILancamentoContabilRepository lancamentosContabeis;
        private IContratoDeMutuoRepository contratosDeMutuo;
        /// <summary>
        /// Cache for PagamentosDeTitulos. This is a separate field from pagamentosDeTitulos1 on the
        /// next line, so the two properties hold separate objects of separate types.
        /// </summary>
        private IPagamentoDeTituloRepository pagamentosDeTitulos;
        private IPagamentoDeTituloRepository1 pagamentosDeTitulos1;
        private IParametroDeSistemaRepository parametrosDeSistema;
        private IEmpresaRepository empresas;
        private IClienteFornecedorRepository clientesFornecedores;
        private IGrauDeContaContabilRepository grausDeContasContabeis;
        private IAnimalRepository animais;
        private IMovimentoDeRebanhoRepository movimentosDeRebanho;
        private IMovimentoDeAnimalRepository movimentosDeAnimais;
        private ITransferenciaDeAnimaisRepository transferenciasDeAnimais;
        private ITabelaDeClassificacaoDeGraosRepository tabelasDeClassificacaoDeGraos;
        private IRomaneioDeEntradaRepository romaneiosDeEntrada;
        private IMovimentoDeEstoqueRepository movimentosDeEstoque;
        private IItemDeEstoqueRepository itensDeEstoque;
        private IGrupoDeEstoqueRepository gruposDeEstoque;
        private ILavouraRepository lavouras;
        private ILocalDeArmazenagemRepository locaisDeArmazenagem;
        private ITalhaoRepository talhoes;
        private IFazendaRepository fazendas;
        private ICulturaRepository culturas;
        private IVariedadeRepository variedades;
        private ISaldoDeEstoqueRepository saldosDeEstoque;
        private ICentroDeCustoRepository centrosDeCustos;
        private IUnidadeDeMedidaRepository unidadesDeMedida;
        private IParametrosDeIntegracaoFrotasRepository parametrosDeIntegracaoFrotas;
        private INotaDeDebitoRepository notasDeDebito;
        private IUnidadeDeNegocioRepository unidadesDeNegocio;
        private IPesagemRepository pesagens;
        private INotaFiscalDeCompraRepository notasFiscaisDeCompra;
        private IUsuarioRepository usuarios;
        private IPermissaoPorFuncionalidadeRepository permissoesPorFuncionalidade;
        private IContaAPagarRepository contasAPagar;
        private IEntregaDeCompraRepository entregasDeCompras;
        private IHistoricoDeHorimetroOdometroRepository historicosDeHorimetrosOdometros;
        private ILancamentoIRPFRepository lancamentosIRPF;
        private IRecebimentoDeTituloRepository recebimentosDeTitulos;
        private IDebitoDeContaAPagarRepository debitosDeContasAPagar;
        private ICreditoDeContaAReceberRepository creditosDeContasAReceber;
        private IFaturaRepository faturas;
        private IAdiantamentoAFornecedorRepository adiantamentosAFornecedores;
        private IContratoDeFinanciamentoRepository contratosDeFinanciamento;
        private IRequisicaoDeCompraRepository requisicoesDeCompras;
        private IFaturavelRepository faturaveis;
        private IOrdemDeServicoRepository ordensDeServicos;
        private IOperadorRepository operadores;
        private IRacaAnimalRepository racasAnimais;
        private IFaixaDePrazoDePagamentoRepository faixasDePrazosDePagamento;
        private IOrdemDeCompraRepository ordensDeCompras;
        private IItemDeImobilizadoRepository itensDoImobilizado;
        private IContratoDeServicoAgricolaRepository contratosDeServicosAgricolas;
        private IOperacaoAgricolaRepository operacoesAgricolas;
        private INotaFiscalDeSaidaRepository notasFiscaisDeSaida;
        private IConfirmacaoDeEntregaRepository confirmacoesDeEntrega;
        private IFaturaPadraoRepository faturasPadrao;
        private IObrigacaoAgendadaRepository obrigacoesAgendadas;
        private IObrigacaoRepository obrigacoes;
        private IContratoDeServicosRepository contratosDeServicos;
        private IContaDoBudgetRepository contasDoBudget;
        private ISequenciaDeChequesRepository sequenciasDeCheques;
        private IChequeRepository cheques;
        private IChequeAEmitirRepository chequesAEmitir;
        private IOrcamentoRepository orcamentos;
        private IBudgetRepository budgets;
        private IOrdemDeServicoFrotasRepository ordensDeServicosFrotas;
        private IArquivoRepository arquivos;
        private IOrigemDeIntegracaoRepository origensDeIntegracao;
        private IAutorizacaoDeLancamentoForaDoPrazoRepository autorizacoesDeLancamentoForaDoPrazo;
        private IFaturaDeFornecedorRepository faturasDeFornecedores;
        private IApropriacaoDoBudgetRepository apropriacoesDoBudget;
        private IContratoDeVendaDeGraosRepository contratosDeVendaDeGraos;
        private IContaAReceberRepository contasAReceber;
        private IIntegracaoOSJMKRepository integracoesOSJMK;
        private IConsumoDeRacoesDaPecuariaRepository consumosDeRacoesDaPecuaria;
        private ILocalDePecuariaRepository locaisDePecuaria;
        private IEventoDeIntegracaoFrotasRepository eventosDeIntegracaoFrotas;
        private IAutorizacaoDePagamentoRepository autorizacoesDePagamento;
        private IBancoRepository bancos;
        private IAtribuicaoDeObrigacaoRepository atribuicoesDeObrigacoes;
        private IUnidadeDaFederacaoRepository unidadesDaFederacao;
        private IMunicipioRepository municipios;
        private IExportacaoContabilRepository exportacoesContabeis;
        private IExportacaoIRPFRepository exportacoesIRPF;
        private IReciboRepository recibos;
        private IOrdemDeCarregamentoDeRacaoRepository ordensDeCarregamentoDeRacoes;
        private IBateladaDeRacaoRepository bateladasDeRacao;
        private IControleNotasFiscaisRepository controlesNotasFiscais;
        private INotaFiscalDeServicosRepository notasFiscaisDeServicos;
        private IVersaoDePermissaoPorFuncionalidadeRepository versoesDePermissoesPorFuncionalidade;
        private ITransferenciaDeEstoqueRepository transferenciasDeEstoque;
        private IEquivalenciaFornecedorRepository equivalenciasFornecedores;
        private IRomaneioRepository romaneios;
        private IAtivacaoDeCustosRepository ativacoesDeCustos;
        private IClassificacaoDeProdutoRepository classificacoesDeProdutos;
        private IAnaliseDeMilhoRepository analisesDeMilho;
        private IGranjaRepository granjas;
        private IFichaDeAplicacaoDeInsumosRepository fichasDeAplicacaoDeInsumos;
        private IFichaDeEstoqueRepository fichasDeEstoque;
        private IEventoRepository eventos;
        private IInscricaoEstadualRepository inscricoesEstaduais;
        /// <summary>
        /// Unlike its neighbours, this cache is declared with the concrete ImpostoRepository type.
        /// The Impostos property still returns it as IImpostoRepository, so code outside this class
        /// sees only the interface.
        /// </summary>
        private ImpostoRepository impostos;
        private IAnaliseDeSoloMacroRepository analisesDeSoloMacro;
        private IPerfilRepository perfis;
        private IDocumentoEmMoedaEstrangeiraRepository documentosEmMoedaEstrangeira;
        private IInutilizacaoDeNFesRepository inutilizacoesDeNFes;
        private IExportacaoEFDRepository exportacoesEFD;
        private IEnderecoDeEmpresaRepository enderecosDeEmpresas;
        private IContabilistaRepository contabilistas;
        private IAlteracaoParticipanteSpedRepository alteracoesParticipantesSped;
        private IAlteracaoItemSpedRepository alteracoesItensSped;
        private ITransacaoRealizadaRepository transacoesRealizadas;
        private IModeloDeEmailRepository modelosDeEmails;
        private IContaDeEmailRepository contasDeEmails;
        private INaturezaDeOperacaoRepository naturezasDeOperacoes;
        private IServicoISSRepository servicosISS;
        private IPesagemVacinacaoRepository pesagensVacinacoes;
        private ITipoDeManutencaoRepository tiposDeManutencoes;
        private IRegraDeManutencaoRepository regrasDeManutencao;
        private IContaDeAdiantamentoRepository contasDeAdiantamento;
        private IAnotacaoRepository anotacoes;
        private ICfopRepository cfops;
        private IImovelRuralRepository imoveisRurais;
        private IEmpenhoRepository empenhos;
        private IConhecimentoDeTransporteRepository conhecimentosDeTransporte;
        private ICoberturaRepository coberturas;
        private IInventarioDeRacoesEmGranjaRepository inventariosDeRacoesEmGranjas;
        private IAbastecimentoDeCombustivelRepository abastecimentosDeCombustiveis;
        private IMovimentoDeImobilizadoRepository movimentosDeImobilizado;
        private IResumoNFeRepository resumosNFes;
        private IConciliacaoDeSaldoRepository conciliacoesDeSaldos;
        private IIntegracaoDeNotaFiscalDeFornecedorRepository integracoesDeNotasFiscaisDeFornecedores;
        private IManutencaoAgendadaRepository manutencoesAgendadas;
        private IFolhaDePagamentoRepository folhasDePagamento;
        private IMoedaRepository moedas;
        private IValorDeMoedaRepository valoresDeMoedas;
        private IImportacaoDeDadosRepository importacoesDeDados;
        private IExportacaoDeDadosRepository exportacoesDeDados;
        private IPermissaoDeAcessoAEmpresaRepository permissoesDeAcessoAEmpresas;
        private IPermissaoDeAcessoAContaCorrenteRepository permissoesDeAcessoAContasCorrentes;
        private IPermissaoDeAcessoALocalDeArmazenagemRepository permissoesDeAcessoALocaisDeArmazenagem;
        private IPermissaoDeAcessoACentroDeCustosRepository permissoesDeAcessoACentrosDeCustos;
        private IPermissaoDeAcessoAUnidadeDeNegocioRepository permissoesDeAcessoAUnidadesDeNegocios;
        private IFormulaDeRacaoRepository formulasDeRacoes;
        private IParametroDeFolhaDePagamentoRepository parametrosDeFolhaDePagamento;
        private ICustoFabrilRacoesRepository custosFabrisRacoes;
        private IEventoDeFolhaDePagamentoRepository eventosDeFolhaDePagamento;
        private IQuebraTecnicaRepository quebrasTecnicas;
        private IReciboDeServicosRepository recibosDeServicos;
        private IApontamentoDeMaoDeObraRepository apontamentosDeMaoDeObra;
        private ITabelaDeCustosDeRecepcaoRepository tabelasDeCustosDeRecepcao;
        private ICustoDeArmazenagemRepository custosDeArmazenagem;
        private IMDFeRepository mdfes;
        private IProprietarioDeVeiculoRepository proprietariosDeVeiculos;
        private IVeiculoRepository veiculos;
        private ICondutorRepository condutores;
        private IPedidoDeVendaRepository pedidosDeVenda;
        private IJustificativaDeDiferencaDePesagemRepository justificativasDeDiferencasDePesagens;
        private ILoteDeRPSRepository lotesDeRPS;
        private ITaxaDeAdministracaoFrotasRepository taxasDeAdministracaoFrotas;
        private ILeituraFrotasRepository leiturasFrotas;
        private ICategoriaDeFinanciamentoRepository categoriasDeFinanciamento;
        private IModeloDeDocumentoRepository modelosDeDocumentos;
        private ITributoSobreFolhaRepository tributosSobreFolha;
        private IBoletoBancarioRepository boletosBancarios;
        private IReceitaESocialRepository receitasESocial;
        private IVersaoDeOrcamentoAgricolaRepository versoesDeOrcamentosAgricolas;
        private ICustoVariavelDeLavouraRepository custosVariaveisDeLavouras;
        private IPrecoDeInsumoRepository precosDeInsumos;
        private IManutencaoDeAtivoFixoRepository manutencoesDeAtivoFixo;
        private ICTeRepository ctes;
        private IControleNsuRepository controlesNsu;
        private IBeneficiamentoRepository beneficiamentos;
        private IFabricacaoRepository fabricacoes;
        /// <summary>
        /// Fields and properties are paired one to one. Adding a repository means adding a field
        /// here, which starts null, and a getter below that fills it; a field without a getter
        /// would never be filled.
        /// </summary>
        private IRequisicaoDeMaterialRepository requisicoesDeMateriais;

        /// <summary>
        /// Returns the name of the database behind the current connection. It is read fresh on
        /// every access rather than stored, so it follows the connection of whatever
        /// WorkingUnit.GetDb() returns at that moment.
        /// </summary>
        public string DatabaseName
        {
            // The chain goes from the object returned by GetDb() to its Transaction, and then to
            // that transaction's Connection. A transaction must already be set there, because a
            // null Transaction makes the next member access throw a NullReferenceException.
            get { return WorkingUnit.GetDb().Transaction.Connection.Database; }
        }

        /// <summary>
        /// If the field already holds a repository, it is returned unchanged. Otherwise the
        /// parenthesised assignment creates one and stores it in the field, and the assignment
        /// expression yields the stored object. Example: the first read of
        /// TransferenciasEntreContas finds transferenciasEntreContas null, builds a
        /// TransferenciaEntreContasRepository, stores it and returns it. A second read finds the
        /// field set and returns that same instance without building another.
        /// </summary>
        public ITransferenciaEntreContasRepository TransferenciasEntreContas { get { return transferenciasEntreContas ?? (transferenciasEntreContas = new TransferenciaEntreContasRepository()); } }
        /// <summary>
        /// The properties do not depend on one another. Reading ContasCorrentes creates only its
        /// own repository and leaves every other field null until that field's property is read, so
        /// the order in which callers touch these properties does not matter.
        /// </summary>
        public IContaCorrenteRepository ContasCorrentes { get { return contasCorrentes ?? (contasCorrentes = new ContaCorrenteRepository()); } }
        public IContaIRPFRepository ContasIRPF { get { return contasIRPF ?? (contasIRPF = new ContaIRPFRepository()); } }
        public IMovimentacaoFinanceiraRepository MovimentacoesFinanceiras { get { return movimentacoesFinanceiras ?? (movimentacoesFinanceiras = new MovimentacaoFinanceiraRepository()); } }
        /// <summary>
        /// There are only getters, so callers cannot swap in a different repository through this
        /// class. The only change a field ever sees is its first fill by its own getter.
        /// </summary>
        public IAnoAgricolaRepository AnosAgricolas { get { return anosAgricolas ?? (anosAgricolas = new AnoAgricolaRepository()); } }
        public IContaContabilRepository ContasContabeis { get { return contasContabeis ?? (contasContabeis = new ContaContabilRepository()); } }
        public ILancamentoContabilRepository LancamentosContabeis { get { return lancamentosContabeis ?? (lancamentosContabeis = new LancamentoContabilRepository()); } }
        public IContratoDeMutuoRepository ContratosDeMutuo { get { return contratosDeMutuo ?? (contratosDeMutuo = new ContratoDeMutuoRepository()); } }
        /// <summary>
        /// PagamentosDeTitulos and PagamentosDeTitulos1 are separate caches: reading one never
        /// creates or returns the other.
        /// </summary>
        public IPagamentoDeTituloRepository PagamentosDeTitulos { get { return pagamentosDeTitulos ?? (pagamentosDeTitulos = new PagamentoDeTituloRepository()); } }
        public IPagamentoDeTituloRepository1 PagamentosDeTitulos1 { get { return pagamentosDeTitulos1 ?? (pagamentosDeTitulos1 = new PagamentoDeTituloRepository1()); } }
        public IParametroDeSistemaRepository ParametrosDeSistema { get { return parametrosDeSistema ?? (parametrosDeSistema = new ParametroDeSistemaRepository()); } }
        /// <summary>
        /// Every repository is built with a parameterless constructor. None of them receives this
        /// Repositorio or any database context from here; any data access they perform is arranged
        /// by their own code.
        /// </summary>
        public IEmpresaRepository Empresas { get { return empresas ?? (empresas = new EmpresaRepository()); } }
        public IClienteFornecedorRepository ClientesFornecedores { get { return clientesFornecedores ?? (clientesFornecedores = new ClienteFornecedorRepository()); } }
        public IGrauDeContaContabilRepository GrausDeContasContabeis { get { return grausDeContasContabeis ?? (grausDeContasContabeis = new GrauDeContaContabilRepository()); } }
        public IAnimalRepository Animais { get { return animais ?? (animais = new AnimalRepository()); } }
        public IMovimentoDeRebanhoRepository MovimentosDeRebanho { get { return movimentosDeRebanho ?? (movimentosDeRebanho = new MovimentoDeRebanhoRepository()); } }
        public IMovimentoDeAnimalRepository MovimentosDeAnimais { get { return movimentosDeAnimais ?? (movimentosDeAnimais = new MovimentoDeAnimalRepository()); } }
        public ITransferenciaDeAnimaisRepository TransferenciasDeAnimais { get { return transferenciasDeAnimais ?? (transferenciasDeAnimais = new TransferenciaDeAnimaisRepository()); } }
        public ITabelaDeClassificacaoDeGraosRepository TabelasDeClassificacaoDeGraos { get { return tabelasDeClassificacaoDeGraos ?? (tabelasDeClassificacaoDeGraos = new TabelaDeClassificacaoDeGraosRepository()); } }
        public IRomaneioDeEntradaRepository RomaneiosDeEntrada { get { return romaneiosDeEntrada ?? (romaneiosDeEntrada = new RomaneioDeEntradaRepository()); } }
        public IMovimentoDeEstoqueRepository MovimentosDeEstoque { get { return movimentosDeEstoque ?? (movimentosDeEstoque = new MovimentoDeEstoqueRepository()); } }
        public IItemDeEstoqueRepository ItensDeEstoque { get { return itensDeEstoque ?? (itensDeEstoque = new ItemDeEstoqueRepository()); } }
        public IGrupoDeEstoqueRepository GruposDeEstoque { get { return gruposDeEstoque ?? (gruposDeEstoque = new GrupoDeEstoqueRepository()); } }
        public ILavouraRepository Lavouras { get { return lavouras ?? (lavouras = new LavouraRepository()); } }
        public ILocalDeArmazenagemRepository LocaisDeArmazenagem { get { return locaisDeArmazenagem ?? (locaisDeArmazenagem = new LocalDeArmazenagemRepository()); } }
        public ITalhaoRepository Talhoes { get { return talhoes ?? (talhoes = new TalhaoRepository()); } }
        public IFazendaRepository Fazendas { get { return fazendas ?? (fazendas = new FazendaRepository()); } }
        public ICulturaRepository Culturas { get { return culturas ?? (culturas = new CulturaRepository()); } }
        public IVariedadeRepository Variedades { get { return variedades ?? (variedades = new VariedadeRepository()); } }
        public ISaldoDeEstoqueRepository SaldosDeEstoque { get { return saldosDeEstoque ?? (saldosDeEstoque = new SaldoDeEstoqueRepository()); } }
        public ICentroDeCustoRepository CentrosDeCustos { get { return centrosDeCustos ?? (centrosDeCustos = new CentroDeCustoRepository()); } }
        public IUnidadeDeMedidaRepository UnidadesDeMedida { get { return unidadesDeMedida ?? (unidadesDeMedida = new UnidadeDeMedidaRepository()); } }
        public IParametrosDeIntegracaoFrotasRepository ParametrosDeIntegracaoFrotas { get { return parametrosDeIntegracaoFrotas ?? (parametrosDeIntegracaoFrotas = new ParametrosDeIntegracaoFrotasRepository()); } }
        public INotaDeDebitoRepository NotasDeDebito { get { return notasDeDebito ?? (notasDeDebito = new NotaDeDebitoRepository()); } }
        public IUnidadeDeNegocioRepository UnidadesDeNegocio { get { return unidadesDeNegocio ?? (unidadesDeNegocio = new UnidadeDeNegocioRepository()); } }
        public IPesagemRepository Pesagens { get { return pesagens ?? (pesagens = new PesagemRepository()); } }
        public INotaFiscalDeCompraRepository NotasFiscaisDeCompra { get { return notasFiscaisDeCompra ?? (notasFiscaisDeCompra = new NotaFiscalDeCompraRepository()); } }
        public IUsuarioRepository Usuarios { get { return usuarios ?? (usuarios = new UsuarioRepository()); } }
        public IPermissaoPorFuncionalidadeRepository PermissoesPorFuncionalidade { get { return permissoesPorFuncionalidade ?? (permissoesPorFuncionalidade = new PermissaoPorFuncionalidadeRepository()); } }
        public IContaAPagarRepository ContasAPagar { get { return contasAPagar ?? (contasAPagar = new ContaAPagarRepository()); } }
        public IEntregaDeCompraRepository EntregasDeCompras { get { return entregasDeCompras ?? (entregasDeCompras = new EntregaDeCompraRepository()); } }
        public IHistoricoDeHorimetroOdometroRepository HistoricosDeHorimetrosOdometros { get { return historicosDeHorimetrosOdometros ?? (historicosDeHorimetrosOdometros = new HistoricoDeHorimetroOdometroRepository()); } }
        public ILancamentoIRPFRepository LancamentosIRPF { get { return lancamentosIRPF ?? (lancamentosIRPF = new LancamentoIRPFRepository()); } }
        public IRecebimentoDeTituloRepository RecebimentosDeTitulos { get { return recebimentosDeTitulos ?? (recebimentosDeTitulos = new RecebimentoDeTituloRepository()); } }
        public IDebitoDeContaAPagarRepository DebitosDeContasAPagar { get { return debitosDeContasAPagar ?? (debitosDeContasAPagar = new DebitoDeContaAPagarRepository()); } }
        public ICreditoDeContaAReceberRepository CreditosDeContasAReceber { get { return creditosDeContasAReceber ?? (creditosDeContasAReceber = new CreditoDeContaAReceberRepository()); } }
        public IFaturaRepository Faturas { get { return faturas ?? (faturas = new FaturaRepository()); } }
        public IAdiantamentoAFornecedorRepository AdiantamentosAFornecedores { get { return adiantamentosAFornecedores ?? (adiantamentosAFornecedores = new AdiantamentoAFornecedorRepository()); } }
        public IContratoDeFinanciamentoRepository ContratosDeFinanciamento { get { return contratosDeFinanciamento ?? (contratosDeFinanciamento = new ContratoDeFinanciamentoRepository()); } }
        public IRequisicaoDeCompraRepository RequisicoesDeCompras { get { return requisicoesDeCompras ?? (requisicoesDeCompras = new RequisicaoDeCompraRepository()); } }
        public IFaturavelRepository Faturaveis { get { return faturaveis ?? (faturaveis = new FaturavelRepository()); } }
        public IOrdemDeServicoRepository OrdensDeServicos { get { return ordensDeServicos ?? (ordensDeServicos = new OrdemDeServicoRepository()); } }
        public IOperadorRepository Operadores { get { return operadores ?? (operadores = new OperadorRepository()); } }
        public IRacaAnimalRepository RacasAnimais { get { return racasAnimais ?? (racasAnimais = new RacaAnimalRepository()); } }
        public IFaixaDePrazoDePagamentoRepository FaixasDePrazosDePagamento { get { return faixasDePrazosDePagamento ?? (faixasDePrazosDePagamento = new FaixaDePrazoDePagamentoRepository()); } }
        public IOrdemDeCompraRepository OrdensDeCompras { get { return ordensDeCompras ?? (ordensDeCompras = new OrdemDeCompraRepository()); } }
        public IItemDeImobilizadoRepository ItensDoImobilizado { get { return itensDoImobilizado ?? (itensDoImobilizado = new ItemDeImobilizadoRepository()); } }
        public IContratoDeServicoAgricolaRepository ContratosDeServicosAgricolas { get { return contratosDeServicosAgricolas ?? (contratosDeServicosAgricolas = new ContratoDeServicoAgricolaRepository()); } }
        public IOperacaoAgricolaRepository OperacoesAgricolas { get { return operacoesAgricolas ?? (operacoesAgricolas = new OperacaoAgricolaRepository()); } }
        public INotaFiscalDeSaidaRepository NotasFiscaisDeSaida { get { return notasFiscaisDeSaida ?? (notasFiscaisDeSaida = new NotaFiscalDeSaidaRepository()); } }
        public IConfirmacaoDeEntregaRepository ConfirmacoesDeEntrega { get { return confirmacoesDeEntrega ?? (confirmacoesDeEntrega = new ConfirmacaoDeEntregaRepository()); } }
        public IFaturaPadraoRepository FaturasPadrao { get { return faturasPadrao ?? (faturasPadrao = new FaturaPadraoRepository()); } }
        public IObrigacaoAgendadaRepository ObrigacoesAgendadas { get { return obrigacoesAgendadas ?? (obrigacoesAgendadas = new ObrigacaoAgendadaRepository()); } }
        public IObrigacaoRepository Obrigacoes { get { return obrigacoes ?? (obrigacoes = new ObrigacaoRepository()); } }
        public IContratoDeServicosRepository ContratosDeServicos { get { return contratosDeServicos ?? (contratosDeServicos = new ContratoDeServicosRepository()); } }
        public IContaDoBudgetRepository ContasDoBudget { get { return contasDoBudget ?? (contasDoBudget = new ContaDoBudgetRepository()); } }
        public ISequenciaDeChequesRepository SequenciasDeCheques { get { return sequenciasDeCheques ?? (sequenciasDeCheques = new SequenciaDeChequesRepository()); } }
        public IChequeRepository Cheques { get { return cheques ?? (cheques = new ChequeRepository()); } }
        public IChequeAEmitirRepository ChequesAEmitir { get { return chequesAEmitir ?? (chequesAEmitir = new ChequeAEmitirRepository()); } }
        public IOrcamentoRepository Orcamentos { get { return orcamentos ?? (orcamentos = new OrcamentoRepository()); } }
        public IBudgetRepository Budgets { get { return budgets ?? (budgets = new BudgetRepository()); } }
        public IOrdemDeServicoFrotasRepository OrdensDeServicosFrotas { get { return ordensDeServicosFrotas ?? (ordensDeServicosFrotas = new OrdemDeServicoFrotasRepository()); } }
        public IArquivoRepository Arquivos { get { return arquivos ?? (arquivos = new ArquivoRepository()); } }
        public IOrigemDeIntegracaoRepository OrigensDeIntegracao { get { return origensDeIntegracao ?? (origensDeIntegracao = new OrigemDeIntegracaoRepository()); } }
        public IAutorizacaoDeLancamentoForaDoPrazoRepository AutorizacoesDeLancamentoForaDoPrazo { get { return autorizacoesDeLancamentoForaDoPrazo ?? (autorizacoesDeLancamentoForaDoPrazo = new AutorizacaoDeLancamentoForaDoPrazoRepository()); } }
        public IFaturaDeFornecedorRepository FaturasDeFornecedores { get { return faturasDeFornecedores ?? (faturasDeFornecedores = new FaturaDeFornecedorRepository()); } }
        public IApropriacaoDoBudgetRepository ApropriacoesDoBudget { get { return apropriacoesDoBudget ?? (apropriacoesDoBudget = new ApropriacaoDoBudgetRepository()); } }
        public IContratoDeVendaDeGraosRepository ContratosDeVendaDeGraos { get { return contratosDeVendaDeGraos ?? (contratosDeVendaDeGraos = new ContratoDeVendaDeGraosRepository()); } }
        public IContaAReceberRepository ContasAReceber { get { return contasAReceber ?? (contasAReceber = new ContaAReceberRepository()); } }
        public IIntegracaoOSJMKRepository IntegracoesOSJMK { get { return integracoesOSJMK ?? (integracoesOSJMK = new IntegracaoOSJMKRepository()); } }
        public IConsumoDeRacoesDaPecuariaRepository ConsumosDeRacoesDaPecuaria { get { return consumosDeRacoesDaPecuaria ?? (consumosDeRacoesDaPecuaria = new ConsumoDeRacoesDaPecuariaRepository()); } }
        public ILocalDePecuariaRepository LocaisDePecuaria { get { return locaisDePecuaria ?? (locaisDePecuaria = new LocalDePecuariaRepository()); } }
        public IEventoDeIntegracaoFrotasRepository EventosDeIntegracaoFrotas { get { return eventosDeIntegracaoFrotas ?? (eventosDeIntegracaoFrotas = new EventoDeIntegracaoFrotasRepository()); } }
        public IAutorizacaoDePagamentoRepository AutorizacoesDePagamento { get { return autorizacoesDePagamento ?? (autorizacoesDePagamento = new AutorizacaoDePagamentoRepository()); } }
        public IBancoRepository Bancos { get { return bancos ?? (bancos = new BancoRepository()); } }
        public IAtribuicaoDeObrigacaoRepository AtribuicoesDeObrigacoes { get { return atribuicoesDeObrigacoes ?? (atribuicoesDeObrigacoes = new AtribuicaoDeObrigacaoRepository()); } }
        public IUnidadeDaFederacaoRepository UnidadesDaFederacao { get { return unidadesDaFederacao ?? (unidadesDaFederacao = new UnidadeDaFederacaoRepository()); } }
        public IMunicipioRepository Municipios { get { return municipios ?? (municipios = new MunicipioRepository()); } }
        public IExportacaoContabilRepository ExportacoesContabeis { get { return exportacoesContabeis ?? (exportacoesContabeis = new ExportacaoContabilRepository()); } }
        public IExportacaoIRPFRepository ExportacoesIRPF { get { return exportacoesIRPF ?? (exportacoesIRPF = new ExportacaoIRPFRepository()); } }
        public IReciboRepository Recibos { get { return recibos ?? (recibos = new ReciboRepository()); } }
        public IOrdemDeCarregamentoDeRacaoRepository OrdensDeCarregamentoDeRacoes { get { return ordensDeCarregamentoDeRacoes ?? (ordensDeCarregamentoDeRacoes = new OrdemDeCarregamentoDeRacaoRepository()); } }
        public IBateladaDeRacaoRepository BateladasDeRacao { get { return bateladasDeRacao ?? (bateladasDeRacao = new BateladaDeRacaoRepository()); } }
        public IControleNotasFiscaisRepository ControlesNotasFiscais { get { return controlesNotasFiscais ?? (controlesNotasFiscais = new ControleNotasFiscaisRepository()); } }
        public INotaFiscalDeServicosRepository NotasFiscaisDeServicos { get { return notasFiscaisDeServicos ?? (notasFiscaisDeServicos = new NotaFiscalDeServicosRepository()); } }
        public IVersaoDePermissaoPorFuncionalidadeRepository VersoesDePermissoesPorFuncionalidade { get { return versoesDePermissoesPorFuncionalidade ?? (versoesDePermissoesPorFuncionalidade = new VersaoDePermissaoPorFuncionalidadeRepository()); } }
        public ITransferenciaDeEstoqueRepository TransferenciasDeEstoque { get { return transferenciasDeEstoque ?? (transferenciasDeEstoque = new TransferenciaDeEstoqueRepository()); } }
        public IEquivalenciaFornecedorRepository EquivalenciasFornecedores { get { return equivalenciasFornecedores ?? (equivalenciasFornecedores = new EquivalenciaFornecedorRepository()); } }
        public IRomaneioRepository Romaneios { get { return romaneios ?? (romaneios = new RomaneioRepository()); } }
        public IAtivacaoDeCustosRepository AtivacoesDeCustos { get { return ativacoesDeCustos ?? (ativacoesDeCustos = new AtivacaoDeCustosRepository()); } }
        public IClassificacaoDeProdutoRepository ClassificacoesDeProdutos { get { return classificacoesDeProdutos ?? (classificacoesDeProdutos = new ClassificacaoDeProdutoRepository()); } }
        public IAnaliseDeMilhoRepository AnalisesDeMilho { get { return analisesDeMilho ?? (analisesDeMilho = new AnaliseDeMilhoRepository()); } }
        public IGranjaRepository Granjas { get { return granjas ?? (granjas = new GranjaRepository()); } }
        public IFichaDeAplicacaoDeInsumosRepository FichasDeAplicacaoDeInsumos { get { return fichasDeAplicacaoDeInsumos ?? (fichasDeAplicacaoDeInsumos = new FichaDeAplicacaoDeInsumosRepository()); } }
        public IFichaDeEstoqueRepository FichasDeEstoque { get { return fichasDeEstoque ?? (fichasDeEstoque = new FichaDeEstoqueRepository()); } }
        public IEventoRepository Eventos { get { return eventos ?? (eventos = new EventoRepository()); } }
        public IInscricaoEstadualRepository InscricoesEstaduais { get { return inscricoesEstaduais ?? (inscricoesEstaduais = new InscricaoEstadualRepository()); } }
        public IImpostoRepository Impostos { get { return impostos ?? (impostos = new ImpostoRepository()); } }
        public IAnaliseDeSoloMacroRepository AnalisesDeSoloMacro { get { return analisesDeSoloMacro ?? (analisesDeSoloMacro = new AnaliseDeSoloMacroRepository()); } }
        public IPerfilRepository Perfis { get { return perfis ?? (perfis = new PerfilRepository()); } }
        public IDocumentoEmMoedaEstrangeiraRepository DocumentosEmMoedaEstrangeira { get { return documentosEmMoedaEstrangeira ?? (documentosEmMoedaEstrangeira = new DocumentoEmMoedaEstrangeiraRepository()); } }
        public IInutilizacaoDeNFesRepository InutilizacoesDeNFes { get { return inutilizacoesDeNFes ?? (inutilizacoesDeNFes = new InutilizacaoDeNFesRepository()); } }
        public IExportacaoEFDRepository ExportacoesEFD { get { return exportacoesEFD ?? (exportacoesEFD = new ExportacaoEFDRepository()); } }
        public IEnderecoDeEmpresaRepository EnderecosDeEmpresas { get { return enderecosDeEmpresas ?? (enderecosDeEmpresas = new EnderecoDeEmpresaRepository()); } }
        public IContabilistaRepository Contabilistas { get { return contabilistas ?? (contabilistas = new ContabilistaRepository()); } }
        public IAlteracaoParticipanteSpedRepository AlteracoesParticipantesSped { get { return alteracoesParticipantesSped ?? (alteracoesParticipantesSped = new AlteracaoParticipanteSpedRepository()); } }
        public IAlteracaoItemSpedRepository AlteracoesItensSped { get { return alteracoesItensSped ?? (alteracoesItensSped = new AlteracaoItemSpedRepository()); } }
        public ITransacaoRealizadaRepository TransacoesRealizadas { get { return transacoesRealizadas ?? (transacoesRealizadas = new TransacaoRealizadaRepository()); } }
        public IModeloDeEmailRepository ModelosDeEmails { get { return modelosDeEmails ?? (modelosDeEmails = new ModeloDeEmailRepository()); } }
        public IContaDeEmailRepository ContasDeEmails { get { return contasDeEmails ?? (contasDeEmails = new ContaDeEmailRepository()); } }
        public INaturezaDeOperacaoRepository NaturezasDeOperacoes { get { return naturezasDeOperacoes ?? (naturezasDeOperacoes = new NaturezaDeOperacaoRepository()); } }
        public IServicoISSRepository ServicosISS { get { return servicosISS ?? (servicosISS = new ServicoISSRepository()); } }
        public IPesagemVacinacaoRepository PesagensVacinacoes { get { return pesagensVacinacoes ?? (pesagensVacinacoes = new PesagemVacinacaoRepository()); } }
        public ITipoDeManutencaoRepository TiposDeManutencoes { get { return tiposDeManutencoes ?? (tiposDeManutencoes = new TipoDeManutencaoRepository()); } }
        public IRegraDeManutencaoRepository RegrasDeManutencao { get { return regrasDeManutencao ?? (regrasDeManutencao = new RegraDeManutencaoRepository()); } }
        public IContaDeAdiantamentoRepository ContasDeAdiantamento { get { return contasDeAdiantamento ?? (contasDeAdiantamento = new ContaDeAdiantamentoRepository()); } }
        public IAnotacaoRepository Anotacoes { get { return anotacoes ?? (anotacoes = new AnotacaoRepository()); } }
        public ICfopRepository Cfops { get { return cfops ?? (cfops = new CfopRepository()); } }
        public IImovelRuralRepository ImoveisRurais { get { return imoveisRurais ?? (imoveisRurais = new ImovelRuralRepository()); } }
        public IEmpenhoRepository Empenhos { get { return empenhos ?? (empenhos = new EmpenhoRepository()); } }
        public IConhecimentoDeTransporteRepository ConhecimentosDeTransporte { get { return conhecimentosDeTransporte ?? (conhecimentosDeTransporte = new ConhecimentoDeTransporteRepository()); } }
        public ICoberturaRepository Coberturas { get { return coberturas ?? (coberturas = new CoberturaRepository()); } }
        public IInventarioDeRacoesEmGranjaRepository InventariosDeRacoesEmGranjas { get { return inventariosDeRacoesEmGranjas ?? (inventariosDeRacoesEmGranjas = new InventarioDeRacoesEmGranjaRepository()); } }
        public IAbastecimentoDeCombustivelRepository AbastecimentosDeCombustiveis { get { return abastecimentosDeCombustiveis ?? (abastecimentosDeCombustiveis = new AbastecimentoDeCombustivelRepository()); } }
        public IMovimentoDeImobilizadoRepository MovimentosDeImobilizado { get { return movimentosDeImobilizado ?? (movimentosDeImobilizado = new MovimentoDeImobilizadoRepository()); } }
        public IResumoNFeRepository ResumosNFes { get { return resumosNFes ?? (resumosNFes = new ResumoNFeRepository()); } }
        public IConciliacaoDeSaldoRepository ConciliacoesDeSaldos { get { return conciliacoesDeSaldos ?? (conciliacoesDeSaldos = new ConciliacaoDeSaldoRepository()); } }
        public IIntegracaoDeNotaFiscalDeFornecedorRepository IntegracoesDeNotasFiscaisDeFornecedores { get { return integracoesDeNotasFiscaisDeFornecedores ?? (integracoesDeNotasFiscaisDeFornecedores = new IntegracaoDeNotaFiscalDeFornecedorRepository()); } }
        public IManutencaoAgendadaRepository ManutencoesAgendadas { get { return manutencoesAgendadas ?? (manutencoesAgendadas = new ManutencaoAgendadaRepository()); } }
        public IFolhaDePagamentoRepository FolhasDePagamento { get { return folhasDePagamento ?? (folhasDePagamento = new FolhaDePagamentoRepository()); } }
        public IMoedaRepository Moedas { get { return moedas ?? (moedas = new MoedaRepository()); } }
        public IValorDeMoedaRepository ValoresDeMoedas { get { return valoresDeMoedas ?? (valoresDeMoedas = new ValorDeMoedaRepository()); } }
        public IImportacaoDeDadosRepository ImportacoesDeDados { get { return importacoesDeDados ?? (importacoesDeDados = new ImportacaoDeDadosRepository()); } }
        public IExportacaoDeDadosRepository ExportacoesDeDados { get { return exportacoesDeDados ?? (exportacoesDeDados = new ExportacaoDeDadosRepository()); } }
        public IPermissaoDeAcessoAEmpresaRepository PermissoesDeAcessoAEmpresas { get { return permissoesDeAcessoAEmpresas ?? (permissoesDeAcessoAEmpresas = new PermissaoDeAcessoAEmpresaRepository()); } }
        public IPermissaoDeAcessoAContaCorrenteRepository PermissoesDeAcessoAContasCorrentes { get { return permissoesDeAcessoAContasCorrentes ?? (permissoesDeAcessoAContasCorrentes = new PermissaoDeAcessoAContaCorrenteRepository()); } }
        public IPermissaoDeAcessoALocalDeArmazenagemRepository PermissoesDeAcessoALocaisDeArmazenagem { get { return permissoesDeAcessoALocaisDeArmazenagem ?? (permissoesDeAcessoALocaisDeArmazenagem = new PermissaoDeAcessoALocalDeArmazenagemRepository()); } }
        public IPermissaoDeAcessoACentroDeCustosRepository PermissoesDeAcessoACentrosDeCustos { get { return permissoesDeAcessoACentrosDeCustos ?? (permissoesDeAcessoACentrosDeCustos = new PermissaoDeAcessoACentroDeCustosRepository()); } }
        public IPermissaoDeAcessoAUnidadeDeNegocioRepository PermissoesDeAcessoAUnidadesDeNegocios { get { return permissoesDeAcessoAUnidadesDeNegocios ?? (permissoesDeAcessoAUnidadesDeNegocios = new PermissaoDeAcessoAUnidadeDeNegocioRepository()); } }
        public IFormulaDeRacaoRepository FormulasDeRacoes { get { return formulasDeRacoes ?? (formulasDeRacoes = new FormulaDeRacaoRepository()); } }
        public IParametroDeFolhaDePagamentoRepository ParametrosDeFolhaDePagamento { get { return parametrosDeFolhaDePagamento ?? (parametrosDeFolhaDePagamento = new ParametroDeFolhaDePagamentoRepository()); } }
        public ICustoFabrilRacoesRepository CustosFabrisRacoes { get { return custosFabrisRacoes ?? (custosFabrisRacoes = new CustoFabrilRacoesRepository()); } }
        public IEventoDeFolhaDePagamentoRepository EventosDeFolhaDePagamento { get { return eventosDeFolhaDePagamento ?? (eventosDeFolhaDePagamento = new EventoDeFolhaDePagamentoRepository()); } }
        public IQuebraTecnicaRepository QuebrasTecnicas { get { return quebrasTecnicas ?? (quebrasTecnicas = new QuebraTecnicaRepository()); } }
        public IReciboDeServicosRepository RecibosDeServicos { get { return recibosDeServicos ?? (recibosDeServicos = new ReciboDeServicosRepository()); } }
        public IApontamentoDeMaoDeObraRepository ApontamentosDeMaoDeObra { get { return apontamentosDeMaoDeObra ?? (apontamentosDeMaoDeObra = new ApontamentoDeMaoDeObraRepository()); } }
        public ITabelaDeCustosDeRecepcaoRepository TabelasDeCustosDeRecepcao { get { return tabelasDeCustosDeRecepcao ?? (tabelasDeCustosDeRecepcao = new TabelaDeCustosDeRecepcaoRepository()); } }
        public ICustoDeArmazenagemRepository CustosDeArmazenagem { get { return custosDeArmazenagem ?? (custosDeArmazenagem = new CustoDeArmazenagemRepository()); } }
        public IMDFeRepository MDFes { get { return mdfes ?? (mdfes = new MDFeRepository()); } }
        public IProprietarioDeVeiculoRepository ProprietariosDeVeiculos { get { return proprietariosDeVeiculos ?? (proprietariosDeVeiculos = new ProprietarioDeVeiculoRepository()); } }
        public IVeiculoRepository Veiculos { get { return veiculos ?? (veiculos = new VeiculoRepository()); } }
        public ICondutorRepository Condutores { get { return condutores ?? (condutores = new CondutorRepository()); } }
        public IPedidoDeVendaRepository PedidosDeVenda { get { return pedidosDeVenda ?? (pedidosDeVenda = new PedidoDeVendaRepository()); } }
        public IJustificativaDeDiferencaDePesagemRepository JustificativasDeDiferencasDePesagens { get { return justificativasDeDiferencasDePesagens ?? (justificativasDeDiferencasDePesagens = new JustificativaDeDiferencaDePesagemRepository()); } }
        public ILoteDeRPSRepository LotesDeRPS { get { return lotesDeRPS ?? (lotesDeRPS = new LoteDeRPSRepository()); } }
        public ITaxaDeAdministracaoFrotasRepository TaxasDeAdministracaoFrotas { get { return taxasDeAdministracaoFrotas ?? (taxasDeAdministracaoFrotas = new TaxaDeAdministracaoFrotasRepository()); } }
        public ILeituraFrotasRepository LeiturasFrotas { get { return leiturasFrotas ?? (leiturasFrotas = new LeituraFrotasRepository()); } }
        public ICategoriaDeFinanciamentoRepository CategoriasDeFinanciamento { get { return categoriasDeFinanciamento ?? (categoriasDeFinanciamento = new CategoriaDeFinanciamentoRepository()); } }
        public IModeloDeDocumentoRepository ModelosDeDocumentos { get { return modelosDeDocumentos ?? (modelosDeDocumentos = new ModeloDeDocumentoRepository()); } }
        public ITributoSobreFolhaRepository TributosSobreFolha { get { return tributosSobreFolha ?? (tributosSobreFolha = new TributoSobreFolhaRepository()); } }
        public IBoletoBancarioRepository BoletosBancarios { get { return boletosBancarios ?? (boletosBancarios = new BoletoBancarioRepository()); } }
        public IReceitaESocialRepository ReceitasESocial { get { return receitasESocial ?? (receitasESocial = new ReceitaESocialRepository()); } }
        public IVersaoDeOrcamentoAgricolaRepository VersoesDeOrcamentosAgricolas { get { return versoesDeOrcamentosAgricolas ?? (versoesDeOrcamentosAgricolas = new VersaoDeOrcamentoAgricolaRepository()); } }
        public ICustoVariavelDeLavouraRepository CustosVariaveisDeLavouras { get { return custosVariaveisDeLavouras ?? (custosVariaveisDeLavouras = new CustoVariavelDeLavouraRepository()); } }
        public IPrecoDeInsumoRepository PrecosDeInsumos { get { return precosDeInsumos ?? (precosDeInsumos = new PrecoDeInsumoRepository()); } }
        public IManutencaoDeAtivoFixoRepository ManutencoesDeAtivoFixo { get { return manutencoesDeAtivoFixo ?? (manutencoesDeAtivoFixo = new ManutencaoDeAtivoFixoRepository()); } }
        public ICTeRepository CTes { get { return ctes ?? (ctes = new CTeRepository()); } }
        public IControleNsuRepository ControlesNsu { get { return controlesNsu ?? (controlesNsu = new ControleNsuRepository()); } }
        public IBeneficiamentoRepository Beneficiamentos { get { return beneficiamentos ?? (beneficiamentos = new BeneficiamentoRepository()); } }
        public IFabricacaoRepository Fabricacoes { get { return fabricacoes ?? (fabricacoes = new FabricacaoRepository()); } }
        public IRequisicaoDeMaterialRepository RequisicoesDeMateriais { get { return requisicoesDeMateriais ?? (requisicoesDeMateriais = new RequisicaoDeMaterialRepository()); } }

        /// <summary>
        /// Saves all pending changes through the object returned by WorkingUnit.GetDb() and
        /// converts any failure into a plain Exception whose message is meant for the user. Callers
        /// therefore receive a newly created exception, never the one raised by the save itself.
        /// </summary>
        public void SubmitChanges()
        {
            try
            {
                // GetDb() is called here rather than through a stored reference, so the save
                // applies to whatever that call returns at this moment.
                WorkingUnit.GetDb().SubmitChanges();
            }
            catch (ChangeConflictException)
            {
                // ChangeConflictException is the LINQ to SQL signal that a row changed in the
                // database after it was read. It must be caught before the general Exception
                // clause, because C# rejects a general catch placed ahead of a more specific one.
                // The replacement is thrown from inside this catch, so the clause below does not
                // intercept it, and the caller receives this fixed message directly.
                throw new Exception("Registro recém alterado por outro usuário. Atualize a tela e realize a operação novamente!");
            }
            catch (Exception ex)
            {
                // Matching is done on an upper-cased copy, so "delete", "Delete" and "DELETE" are
                // treated alike. The original ex.Message is kept unchanged for the lookup further
                // down.
                string mensagem = ex.Message.ToUpper();
                // A message counts as a refused deletion only if both words appear. Example:
                // "Cannot delete row: it is referenced by another table" becomes upper case and
                // contains DELETE and REFERENCE (inside REFERENCED), so the caller gets the
                // deletion-refused message. A message that mentions only DELETE falls through to
                // the lookup below. This throw also leaves the method directly, skipping that
                // lookup.
                if (mensagem.Contains("DELETE") && mensagem.Contains("REFERENCE"))
                    throw new Exception("Exclusão não permitida!");

                // Any failure that is not a refused deletion goes to
                // ExcecaoVO.RecuperaExcecaoCompativel, using the original rather than the
                // upper-cased message. The next line reads Mensagem from the returned object
                // without a null check, so this lookup must always return an object.
                var encontrada = Constants.VO.ExcecaoVO.RecuperaExcecaoCompativel(ex.Message);

                // Only the Mensagem text of the looked-up object reaches the caller. The original
                // exception is not attached, so callers cannot inspect its type or stack trace
                // through what is thrown here.
                throw new Exception(encontrada.Mensagem);
            }
        }
        /// <summary>
        /// Gives every business object in bos this Repositorio as its repository, unless the object
        /// already has one; objects that arrive with a repository keep it. An empty sequence
        /// changes nothing. A null sequence throws a NullReferenceException when the loop starts. A
        /// null element throws one when the loop reaches it, and the elements before it stay
        /// updated.
        /// </summary>
        public void Associa(IEnumerable<BasicBO> bos)
        {
            // The sequence is enumerated exactly once, in order. If bos is a deferred query, this
            // loop is what runs it.
            foreach (var bo in bos)
            {
                // The ?? keeps an existing value and fills only a null one. Repeating an object in
                // bos, or calling Associa twice, gives the same result as doing it once. Example:
                // for three objects whose Repositorio is null, another instance, and null, the
                // first and third end up pointing at this instance while the second keeps its own.
                bo.Repositorio = bo.Repositorio ?? this;
            }
        }
    }
}
