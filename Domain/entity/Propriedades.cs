/*
 * A static class of string constants whose values repeat their names, so it cannot be instantiated
 * and serves only as a source of property names written as text. Reflection lookups with the
 * default binding are exact and case-sensitive, so each value must match the property's spelling
 * letter for letter.
 */
namespace Domain.entity
{
    public static class Propriedades
    {
        public const string DescontoContratualPecas = "DescontoContratualPecas";
        public const string DescontoContratualServicos = "DescontoContratualServicos";
        public const string DiasVencimentoFaturas = "DiasVencimentoFaturas";
        public const string Id = "Id";
        public const string IdBalanca = "IdBalanca";
        /// <summary>
        /// IdCentroDeCustos ends in s, unlike the IdCentroDeCusto of Properties. The two texts
        /// differ, so using the wrong one makes a name lookup or comparison fail without any
        /// compile error.
        /// </summary>
        public const string IdCentroDeCustos = "IdCentroDeCustos";
        public const string IdCentroDeCustoValorNaoReembolsavel = "IdCentroDeCustoValorNaoReembolsavel";
        public const string IdCliente = "IdCliente";
        public const string IdContaContabil = "IdContaContabil";
        public const string IdContaCorrente = "IdContaCorrente";
        public const string IdContaCreditoFornecedores = "IdContaCreditoFornecedores";
        public const string IdContaCreditoRebates = "IdContaCreditoRebates";
        public const string IdContaDebito = "IdContaDebito";
        public const string IdContaDebitoValorNaoReembolsavel = "IdContaDebitoValorNaoReembolsavel";
        public const string IdFornecedor = "IdFornecedor";
        public const string IdLocalDeArmazenagem = "IdLocalDeArmazenagem";
        public const string IdPasta = "IdPasta";
        public const string IdTipoDeEntrada = "IdTipoDeEntrada";
        public const string IdUnidadeDeNegocio = "IdUnidadeDeNegocio";
        public const string IdUsuario = "IdUsuario";
        /// <summary>
        /// The Is prefix is part of the text, so these constants match only properties whose names
        /// include it.
        /// </summary>
        public const string IsAgruparPorCEI = "IsAgruparPorCEI";
        public const string IsNomearXmlComChaveDeAcesso = "IsNomearXmlComChaveDeAcesso";
        public const string IsNotificarFornecedores = "IsNotificarFornecedores";
        public const string MetodoDeCalculoVencimentoFaturas = "MetodoDeCalculoVencimentoFaturas";
        public const string NomeDoBancoDeDados = "NomeDoBancoDeDados";
        public const string NomeDoLinkedServer = "NomeDoLinkedServer";
        public const string NomeDoServidor = "NomeDoServidor";
        public const string NomeDoUsuario = "NomeDoUsuario";
        public const string NumeroDeOrcamentos = "NumeroDeOrcamentos";
        public const string NumeroDeOrdensDeServico = "NumeroDeOrdensDeServico";
        public const string NumeroDeTaxasAdm = "NumeroDeTaxasAdm";
        public const string Porta = "Porta";
        public const string Senha = "Senha";
        public const string TimeStamp = "TimeStamp";
    }
}
