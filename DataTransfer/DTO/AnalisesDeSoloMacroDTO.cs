using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class AnalisesDeSoloMacroDTO
    {
        public List<AnaliseDeSoloMacroDTO> Analises { get; set; }

        /// <summary>Leaves the list ready to send: never null, sample numbers without surrounding blanks.</summary>
        public void Normaliza()
        {
            Analises = Analises ?? new List<AnaliseDeSoloMacroDTO>();
            Analises.ForEach(a => a.NumeroDaAmostra = a.NumeroDaAmostra?.Trim());
        }
    }
}
