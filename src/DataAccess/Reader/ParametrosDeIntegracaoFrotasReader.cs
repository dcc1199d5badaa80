/*
 * Assembles the integration settings into one DTO. Scalar settings come from system parameters
 * read by key through the repository, typed as string, bool, int or nullable int. The list of
 * integration origins comes from the origin table, ordered by id. After the DTO is built, the
 * configured stock item and email account ids are resolved to display names with further
 * repository lookups.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using System.Linq;

namespace DataAccess.Reader
{
    public class ParametrosDeIntegracaoFrotasReader : BasicReader
    {
        /// <summary>
        /// Supplies system parameters, stock items and email accounts. A new Repositorio is created
        /// with each reader instance.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Copies every origin column into the DTO, including NomeDoServidor, Porta, NomeDoUsuario
        /// and Senha. Ordering by Id keeps the Origens list in a stable order between calls.
        /// </summary>
        private IQueryable<ParametrosDeIntegracaoFrotasDTO.Origem> QueryOrigens
        {
            get
            {
                IQueryable<ParametrosDeIntegracaoFrotasDTO.Origem> queryOrigens =
                    Db.GetTable<OrigemDeIntegracaoEntity>().OrderBy(origem => origem.Id).Select(origem => new ParametrosDeIntegracaoFrotasDTO.Origem
                    {
                        DescontoContratualPecas = origem.DescontoContratualPecas,
                        DescontoContratualServicos = origem.DescontoContratualServicos,
                        DiasVencimentoFaturas = origem.DiasVencimentoFaturas,
                        Id = origem.Id,
                        IdCentroDeCustos = origem.IdCentroDeCustos,
                        IdCliente = origem.IdCliente,
                        IdContaCreditoFornecedores = origem.IdContaCreditoFornecedores,
                        IdContaCreditoRebates = origem.IdContaCreditoRebates,
                        IdContaDebito = origem.IdContaDebito,
                        IdUnidadeDeNegocio = origem.IdUnidadeDeNegocio,
                        IdContaDebitoValorNaoReembolsavel = origem.IdContaDebitoValorNaoReembolsavel,
                        IdCentroDeCustoValorNaoReembolsavel = origem.IdCentroDeCustoValorNaoReembolsavel,
                        IsNomearXmlComChaveDeAcesso = origem.IsNomearXmlComChaveDeAcesso,
                        IsNotificarFornecedores = origem.IsNotificarFornecedores,
                        MetodoDeCalculoVencimentoFaturas = origem.MetodoDeCalculoVencimentoFaturas,
                        NomeDoBancoDeDados = origem.NomeDoBancoDeDados,
                        NomeDoServidor = origem.NomeDoServidor,
                        NomeDoUsuario = origem.NomeDoUsuario,
                        NumeroDeOrcamentos = origem.NumeroDeOrcamentos,
                        NumeroDeOrdensDeServico = origem.NumeroDeOrdensDeServico,
                        NumeroDeTaxasAdm = origem.NumeroDeTaxasAdm,
                        Porta = origem.Porta,
                        Senha = origem.Senha
                    });
                return queryOrigens;
            }
        }

        public ParametrosDeIntegracaoFrotasDTO ConsultaParametros()
        {
            // Each key is read with its own repository call. How a missing or malformed value is
            // converted depends on the ParametrosDeSistema methods, not on this code.
            ParametrosDeIntegracaoFrotasDTO parametros = new ParametrosDeIntegracaoFrotasDTO
            {
                EmailsANotificar = repositorio.ParametrosDeSistema.ValorDeParametro("DORNEVO_EMAILS_A_NOTIFICAR"),
                RetornoFornecedoresAtivo = repositorio.ParametrosDeSistema.ValorDeParametroAsBool("DORNEVO_RETORNO_FORNECEDORES_ATIVO"),
                RetornoClientesAtivo = repositorio.ParametrosDeSistema.ValorDeParametroAsBool("DORNEVO_RETORNO_CLIENTES_ATIVO"),
                IdContaDeEmail = repositorio.ParametrosDeSistema.ValorDeParametroAsNulableInt("DORNEVO_ID_CONTA_DE_EMAIL"),
                IdItemDeEstoquePecas = repositorio.ParametrosDeSistema.ValorDeParametroAsNulableInt("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS"),
                IdItemDeEstoqueServicos = repositorio.ParametrosDeSistema.ValorDeParametroAsNulableInt("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS"),
                IntervaloEntreRetornosFornecedores = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("DORNEVO_INTERVALO_ENTRE_RETORNOS_FORNECEDORES"),
                IntervaloEntreRetornosClientes = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("DORNEVO_INTERVALO_ENTRE_RETORNOS_CLIENTES"),
                IntervaloEntreLeituras = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("DORNEVO_INTERVALO_ENTRE_LEITURAS"),
                LeituraAtiva = repositorio.ParametrosDeSistema.ValorDeParametroAsBool("DORNEVO_LEITURA_ATIVA"),
                NotificacaoAtiva = repositorio.ParametrosDeSistema.ValorDeParametroAsBool("DORNEVO_NOTIFICACAO_ATIVA"),
                Origens = QueryOrigens.ToList()
            };
            // A null or 0 id counts as unset, so no lookup is made and the name stays null. With
            // IdItemDeEstoquePecas = 12, item 12 is looked up, and if Consulta returns null the
            // name is null as well.
            parametros.NomeDoItemDeEstoquePecas = parametros.IdItemDeEstoquePecas.GetValueOrDefault() != default(int) ?
                repositorio.ItensDeEstoque.Consulta(parametros.IdItemDeEstoquePecas.Value)?.Nome : null;
            // Same rule for the services stock item.
            parametros.NomeDoItemDeEstoqueServicos = parametros.IdItemDeEstoqueServicos.GetValueOrDefault() != default(int) ?
                repositorio.ItensDeEstoque.Consulta(parametros.IdItemDeEstoqueServicos.Value)?.Nome : null;
            // Same null-or-zero rule for the email account, except the name comes from its
            // Descricao.
            parametros.NomeDaContaDeEmail = parametros.IdContaDeEmail.GetValueOrDefault() != default(int) ?
                repositorio.ContasDeEmails.ConsultaConta(parametros.IdContaDeEmail.Value)?.Descricao : null;
            return parametros;
        }
    }
}
