namespace DataTransfer.DTO
{
    public class PainelDaRecepcaoDeGraosDTO
    {
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorCadpro { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorData { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorFazenda { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorProdutor { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorTalhao { get; set; }
        public DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Quadro QuadroPorVeiculo { get; set; }

        public class Item
        {
            public int NumeroDeCargas { get; set; }
        }

        public class Quadro
        {
            public System.Collections.Generic.List<DataTransfer.DTO.PainelDaRecepcaoDeGraosDTO.Item> Itens { get; set; }
        }
    }
}
