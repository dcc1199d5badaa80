/*
 * Holds, as compile-time string constants, the property names of ItemDeImobilizado used when
 * raising change notifications, so that callers share one spelling instead of typing literals.
 * Each constant's value is exactly its own identifier, and the list is kept in alphabetical order.
 * Because they are const, their values are copied into every assembly that uses them at compile
 * time. A changed value therefore reaches those assemblies only when they are rebuilt.
 */
namespace DataAccess
{
    /// <summary>The column names that the entities pass to the property-change notification.</summary>
    public static class EntityColumns
    {
        /// <summary>
        /// One nested class per entity keeps the names grouped, as
        /// EntityColumns.ItemDeImobilizado.Placa. A name here must match the property name exactly,
        /// or code that compares PropertyChanged names will not recognise the change.
        /// </summary>
        public static class ItemDeImobilizado
        {
            public const string Adquirido = "Adquirido";
            public const string AnoDeFabricacao = "AnoDeFabricacao";
            public const string Ativo = "Ativo";
            public const string Capacidade = "Capacidade";
            public const string Chassi = "Chassi";
            public const string Codigo = "Codigo";
            public const string CodigoDeFrota = "CodigoDeFrota";
            public const string ConsomeCombustivel = "ConsomeCombustivel";
            public const string Cor = "Cor";
            public const string CpfCnpj = "CpfCnpj";
            public const string DataDaReforma = "DataDaReforma";
            public const string DataDeAquisicao = "DataDeAquisicao";
            public const string Descricao = "Descricao";
            public const string DescricaoDetalhada = "DescricaoDetalhada";
            public const string FrequenciaDeDepreciacao = "FrequenciaDeDepreciacao";
            public const string Funcao = "Funcao";
            /// <summary>
            /// Id and TimeStamp appear here as ordinary names alongside the mapped data columns.
            /// </summary>
            public const string Id = "Id";
            public const string IdCategoria = "IdCategoria";
            public const string IdCentroDeCustoDepreciacao = "IdCentroDeCustoDepreciacao";
            public const string IdContaContabil = "IdContaContabil";
            public const string IdContaContabilDepreciacao = "IdContaContabilDepreciacao";
            public const string IdEmpresa = "IdEmpresa";
            public const string IdFazenda = "IdFazenda";
            public const string IdInscricaoEstadual = "IdInscricaoEstadual";
            public const string IdItemDeNotaFiscalDeFornecedor = "IdItemDeNotaFiscalDeFornecedor";
            public const string IdItemPrincipal = "IdItemPrincipal";
            public const string IdUnidadeDeMedida = "IdUnidadeDeMedida";
            public const string IdUnidadeDeNegocio = "IdUnidadeDeNegocio";
            public const string Localizacao = "Localizacao";
            public const string Marca = "Marca";
            public const string Modelo = "Modelo";
            public const string NumeroDeSerie = "NumeroDeSerie";
            public const string NumeroParcelasCiap = "NumeroParcelasCiap";
            public const string Observacoes = "Observacoes";
            public const string Placa = "Placa";
            public const string Potencia = "Potencia";
            public const string Quantidade = "Quantidade";
            public const string RelacaoDePosse = "RelacaoDePosse";
            public const string Renavam = "Renavam";
            public const string TaxaDeValorResidual = "TaxaDeValorResidual";
            public const string TimeStamp = "TimeStamp";
            public const string TipoDeUso = "TipoDeUso";
            public const string UnidadeDeTrabalho = "UnidadeDeTrabalho";
            public const string ValorAtual = "ValorAtual";
            public const string ValorDeAquisicao = "ValorDeAquisicao";
            public const string ValorDeMercado = "ValorDeMercado";
            public const string VidaUtil = "VidaUtil";
        }
    }
}
