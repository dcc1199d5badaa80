namespace Infra.Constants
{
    /// <summary>Constantes gerais, importadas com using static (src/Agri-NEO-API/DataAccess/Repository/LocalDePecuariaRepository.cs).</summary>
    public static partial class Constants
    {
    }
}
