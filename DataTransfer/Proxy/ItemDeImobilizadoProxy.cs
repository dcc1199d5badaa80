/*
 * A fixed-asset item of one company: code, fleet code, description, make, model and active flag.
 */
namespace DataTransfer.Proxy
{
    public class ItemDeImobilizadoProxy
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string Codigo { get; set; }
        public string CodigoDeFrota { get; set; }
        public string Descricao { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public bool Ativo { get; set; }
    }
}
