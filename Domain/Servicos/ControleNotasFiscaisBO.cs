/*
 * Per company, series and note type, holds the last numbers used for notes, RPS batches and RPS.
 */
namespace Domain.Servicos
{
    public class ControleNotasFiscaisBO : BasicBO
    {
        public int NumeroDaUltimaNota { get; set; }
        public int NumeroDoUltimoLoteDeRPS { get; set; }
        public int NumeroDoUltimoRPS { get; set; }
        public int IdEmpresa { get; set; }
        public string Serie { get; set; }
        public string TipoDeNota { get; set; }
    }
}
