/*
 * Holds data exports as a tree: export type, then year, then month, then the business units with
 * their id and name.
 */
namespace DataTransfer.DTO
{
    public class ArvoreDeExportacoesDeDadosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeExportacoesDeDadosDTO.NodeTipo> Tipos { get; set; }

        public class NodeAno
        {
            /// <summary>
            /// A calendar year number; Mes below is the month number within it.
            /// </summary>
            public int Ano { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeExportacoesDeDadosDTO.NodeMes> Meses { get; set; }
        }

        public class NodeMes
        {
            public int Mes { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeExportacoesDeDadosDTO.NodeUnidadeDeNegocio> Unidades { get; set; }
        }

        public class NodeTipo
        {
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeExportacoesDeDadosDTO.NodeAno> Anos { get; set; }
            public string Tipo { get; set; }
        }

        public class NodeUnidadeDeNegocio
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
