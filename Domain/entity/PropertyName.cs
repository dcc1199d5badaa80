/*
 * Another set of string constants whose values repeat their names, for use where a property name
 * must be given as text. Const strings with equal text are equal, so Id, IdCliente,
 * FormaDePagamento, TimeStamp and ValorTotal here compare equal to the same-named constants in
 * Properties and can be used in their place. The other constants exist only in this class.
 */
namespace Domain.entity
{
    public class PropertyName
    {
        public const string CnpjDoCliente = "CnpjDoCliente";
        public const string CnpjDoOrgaoDoEmpenho = "CnpjDoOrgaoDoEmpenho";
        public const string DataDeFaturamento = "DataDeFaturamento";
        public const string FormaDePagamento = "FormaDePagamento";
        public const string Id = "Id";
        public const string IdCliente = "IdCliente";
        public const string Medicao = "Medicao";
        public const string NomeCentroDeCusto = "NomeCentroDeCusto";
        public const string NomeDepartamento = "NomeDepartamento";
        public const string NomeOrgao = "NomeOrgao";
        public const string NomeUnidade = "NomeUnidade";
        public const string NumeroDaDotacao = "NumeroDaDotacao";
        public const string NumeroDaNotaDeEmpenho = "NumeroDaNotaDeEmpenho";
        public const string NumeroDaOS = "NumeroDaOS";
        public const string NumeroDoOrcamento = "NumeroDoOrcamento";
        public const string PercentagemDeRebatePecas = "PercentagemDeRebatePecas";
        public const string PercentagemDeRebateServicos = "PercentagemDeRebateServicos";
        public const string PlacaOuIdentificacao = "PlacaOuIdentificacao";
        public const string Sequencia = "Sequencia";
        public const string SituacaoOS = "SituacaoOS";
        public const string TimeStamp = "TimeStamp";
        /// <summary>
        /// Uid is a separate text from Id, so a lookup or comparison with one never matches a
        /// property named by the other.
        /// </summary>
        public const string Uid = "Uid";
        public const string ValorDasPecas = "ValorDasPecas";
        public const string ValorDescontoContratualPecas = "ValorDescontoContratualPecas";
        public const string ValorDescontoContratualServicos = "ValorDescontoContratualServicos";
        public const string ValorDosServicos = "ValorDosServicos";
        public const string ValorTotal = "ValorTotal";
    }
}
