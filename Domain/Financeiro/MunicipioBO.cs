/*
 * Holds a municipality record. Its state object is loaded from the state repository by IdEstado
 * the first time Estado is read, and is then kept in a private field.
 */
namespace Domain.Financeiro
{
    public class MunicipioBO : Domain.BasicBO
    {
        public string CodigoIBGE { get; set; }
        public string CodigoTom { get; set; }
        public int Id { get; set; }
        public int IdEstado { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Once this field holds a value, later changes to IdEstado do not reload the state. While
        /// the lookup returns null, each read of Estado queries again.
        /// </summary>
        private UnidadeDaFederacaoBO estado;
        /// <summary>The municipality's state (read from IdEstado unless given).</summary>
        [Newtonsoft.Json.JsonIgnore] public UnidadeDaFederacaoBO Estado { get => estado ?? (estado = new global::DataAccess.Repository.UnidadeDaFederacaoRepository().ConsultaUnidade(IdEstado)); set => estado = value; }
        public byte[] TimeStamp { get; set; }
    }
}
