/*
 * Carries a feed production plan as its batches plus, separately, the Ids of batches marked as
 * excluded.
 */
namespace DataTransfer.DTO
{
    public class PlanoDeProducaoDeRacoesDTO
    {
        public System.Collections.Generic.List<BateladaDeRacaoDTO> Bateladas { get; set; }

        public System.Collections.Generic.List<int> IdsBateladasExcluidas { get; set; }
    }
}
