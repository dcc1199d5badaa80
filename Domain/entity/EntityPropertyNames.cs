/*
 * Holds property names as string constants, each value spelled exactly like its constant, so
 * callers can name properties without typing string literals.
 */
namespace Domain.entity
{
    /// <summary>
    /// Being const, each value is copied into calling assemblies at compile time, so changing a
    /// string here reaches them only after they are rebuilt.
    /// </summary>
    public class EntityPropertyNames
    {
        public const string ConsumoPorBezerra = "ConsumoPorBezerra";
        public const string ConsumoPorBezerro = "ConsumoPorBezerro";
        public const string ConsumoPorBoi = "ConsumoPorBoi";
        public const string ConsumoPorNovilha = "ConsumoPorNovilha";
        public const string ConsumoPorNovilho = "ConsumoPorNovilho";
        public const string ConsumoPorTouro = "ConsumoPorTouro";
        public const string ConsumoPorVaca = "ConsumoPorVaca";
        public const string DataDeReferencia = "DataDeReferencia";
        /// <summary>
        /// Id and TimeStamp match the key and row-version properties that each entity in these
        /// files overrides.
        /// </summary>
        public const string Id = "Id";
        public const string IdConsumoDeRacoes = "IdConsumoDeRacoes";
        public const string IdItemDeEstoque = "IdItemDeEstoque";
        public const string IdLocalDeArmazenagem = "IdLocalDeArmazenagem";
        public const string IdLocalDePecuaria = "IdLocalDePecuaria";
        public const string NumeroDeBezerras = "NumeroDeBezerras";
        public const string NumeroDeBezerros = "NumeroDeBezerros";
        public const string NumeroDeBois = "NumeroDeBois";
        public const string NumeroDeNovilhas = "NumeroDeNovilhas";
        public const string NumeroDeNovilhos = "NumeroDeNovilhos";
        public const string NumeroDeTouros = "NumeroDeTouros";
        public const string NumeroDeVacas = "NumeroDeVacas";
        public const string TimeStamp = "TimeStamp";
    }
}
