/*
 * Holds property names for change notifications in two forms: some as const strings, others as
 * single PropertyChangedEventArgs instances. The instances are built once when the class is first
 * used and can then be reused on every notification, instead of allocating new event arguments
 * each time.
 */
namespace DataAccess
{
    public class PropertyChangedEventArgsCache
    {
        /// <summary>
        /// Const strings are inlined into the callers at compile time, so changing one needs the
        /// callers rebuilt.
        /// </summary>
        public const string DataDeReferencia = "DataDeReferencia";
        public const string Id = "Id";
        /// <summary>
        /// Static readonly fields share one PropertyChangedEventArgs object with every raiser of
        /// this name.
        /// </summary>
        public static readonly System.ComponentModel.PropertyChangedEventArgs IdCliente = new System.ComponentModel.PropertyChangedEventArgs("IdCliente");
        public static readonly System.ComponentModel.PropertyChangedEventArgs IdEmpresa = new System.ComponentModel.PropertyChangedEventArgs("IdEmpresa");
        public const string IdItemDeImobilizado = "IdItemDeImobilizado";
        public static readonly System.ComponentModel.PropertyChangedEventArgs NomeDaEmpresa = new System.ComponentModel.PropertyChangedEventArgs("NomeDaEmpresa");
        public static readonly System.ComponentModel.PropertyChangedEventArgs NomeDoCliente = new System.ComponentModel.PropertyChangedEventArgs("NomeDoCliente");
        public static readonly System.ComponentModel.PropertyChangedEventArgs NomeFantasiaDoCliente = new System.ComponentModel.PropertyChangedEventArgs("NomeFantasiaDoCliente");
        public const string TimeStamp = "TimeStamp";
        public static readonly System.ComponentModel.PropertyChangedEventArgs ValorCreditos = new System.ComponentModel.PropertyChangedEventArgs("ValorCreditos");
        public static readonly System.ComponentModel.PropertyChangedEventArgs ValorDebitos = new System.ComponentModel.PropertyChangedEventArgs("ValorDebitos");
    }
}
