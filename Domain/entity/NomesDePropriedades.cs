/*
 * Supplies property names as string constants, each equal to its constant's name, for code that
 * refers to entity properties by string.
 */
namespace Domain.entity
{
    /// <summary>
    /// Each const is inlined into calling assemblies at compile time, so a changed value reaches
    /// them only after they are rebuilt.
    /// </summary>
    public class NomesDePropriedades
    {
        public const string AnoDeCompetencia = "AnoDeCompetencia";
        public const string Ativa = "Ativa";
        public const string Codigo = "Codigo";
        public const string DataDeLancamento = "DataDeLancamento";
        public const string DataDeVencimento = "DataDeVencimento";
        public const string Descricao = "Descricao";
        /// <summary>
        /// Id and TimeStamp match the overridden key and row-version properties of the entities
        /// here. They repeat the same constants in FieldNames and EntityPropertyNames.
        /// </summary>
        public const string Id = "Id";
        public const string IdCentroDeCustos = "IdCentroDeCustos";
        public const string IdContaDebito = "IdContaDebito";
        public const string IdEmpresa = "IdEmpresa";
        public const string IdFabricacao = "IdFabricacao";
        public const string IdItemDeEstoque = "IdItemDeEstoque";
        public const string IdItemDeTributoSobreFolha = "IdItemDeTributoSobreFolha";
        public const string IdLocalDeArmazenagem = "IdLocalDeArmazenagem";
        public const string IdReceitaESocial = "IdReceitaESocial";
        public const string IdTributoSobreFolha = "IdTributoSobreFolha";
        public const string IdUnidadeDeMedida = "IdUnidadeDeMedida";
        public const string IdUnidadeDeNegocio = "IdUnidadeDeNegocio";
        public const string IdUsuario = "IdUsuario";
        public const string MesDeCompetencia = "MesDeCompetencia";
        public const string Nome = "Nome";
        /// <summary>
        /// NumeroDoLote, Quantidade and Valor match column properties of MovimentoDeEstoque.
        /// </summary>
        public const string NumeroDoLote = "NumeroDoLote";
        public const string Quantidade = "Quantidade";
        public const string TimeStamp = "TimeStamp";
        public const string Valor = "Valor";
    }
}
