/*
 * Gathers field names as string constants in a static class, each value spelled exactly like its
 * constant, so code that refers to a field by name gets a compiler-checked identifier instead of a
 * literal.
 */
namespace Domain.entity
{
    /// <summary>
    /// Const values are inlined at compile time into every assembly that uses them, so editing a
    /// string here takes effect elsewhere only after those assemblies are rebuilt.
    /// </summary>
    public static class FieldNames
    {
        public const string CnpjDoCliente = "CnpjDoCliente";
        public const string CnpjDoFornecedor = "CnpjDoFornecedor";
        public const string Codigo = "Codigo";
        public const string DataDaOcorrencia = "DataDaOcorrencia";
        public const string DataDaOpcao = "DataDaOpcao";
        public const string DataDoCancelamento = "DataDoCancelamento";
        public const string DataDoExercicio = "DataDoExercicio";
        public const string Descricao = "Descricao";
        /// <summary>
        /// Id and TimeStamp repeat the same constants in EntityPropertyNames and
        /// NomesDePropriedades, and match the key and row-version properties of the entities in
        /// these files.
        /// </summary>
        public const string Id = "Id";
        /// <summary>
        /// IdAnoAgricola, IdFornecedor, IdMoeda and IdUnidadeDeNegocio match column properties of
        /// ContaAPagar, so these constants can name those properties.
        /// </summary>
        public const string IdAnoAgricola = "IdAnoAgricola";
        public const string IdArquivo = "IdArquivo";
        public const string IdComprador = "IdComprador";
        public const string IdFornecedor = "IdFornecedor";
        public const string IdMoeda = "IdMoeda";
        public const string IdOrdem = "IdOrdem";
        public const string IdProduto = "IdProduto";
        public const string IdTipo = "IdTipo";
        public const string IdUnidadeDeNegocio = "IdUnidadeDeNegocio";
        public const string IdVendedor = "IdVendedor";
        public const string IsPagamento = "IsPagamento";
        public const string Mensagem = "Mensagem";
        public const string NossoNumero = "NossoNumero";
        public const string NumeroDaOS = "NumeroDaOS";
        public const string NumeroDoOrcamento = "NumeroDoOrcamento";
        public const string Preco = "Preco";
        public const string Quantidade = "Quantidade";
        public const string Sequencia = "Sequencia";
        public const string TaxaDeDescontos = "TaxaDeDescontos";
        public const string TimeStamp = "TimeStamp";
        public const string ValorAbatimento = "ValorAbatimento";
        public const string ValorDasPecas = "ValorDasPecas";
        public const string ValorDesconto = "ValorDesconto";
        public const string ValorDosServicos = "ValorDosServicos";
        public const string ValorJuros = "ValorJuros";
        public const string ValorMulta = "ValorMulta";
        public const string ValorOutrosAcrescimos = "ValorOutrosAcrescimos";
        /// <summary>
        /// ValorPrincipal also matches a column property on ContaAPagar, ContaAReceber and
        /// PagamentoDeTitulo.
        /// </summary>
        public const string ValorPrincipal = "ValorPrincipal";
        public const string ValorTotal = "ValorTotal";
    }
}
