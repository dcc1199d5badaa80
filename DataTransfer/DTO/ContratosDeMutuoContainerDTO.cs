namespace DataTransfer.DTO
{
    public class ContratosDeMutuoContainerDTO
    {
        public System.Collections.Generic.List<ContratoDeMutuoDTO> Contratos { get; set; } = new System.Collections.Generic.List<ContratoDeMutuoDTO>();
        /// <summary>Puts the contracts in a stable order: by lender, then by borrower.</summary>
        public void Normalize() => Contratos = System.Linq.Enumerable.ToList(System.Linq.Enumerable.ThenBy(System.Linq.Enumerable.OrderBy(Contratos, c => c.IdCedente), c => c.IdFavorecido));
    }
}
