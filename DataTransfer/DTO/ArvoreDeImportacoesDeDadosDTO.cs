/*
 * Holds data imports as a tree of import type, year and month. Unlike the export tree, months are
 * leaves with no business units.
 */
namespace DataTransfer.DTO
{
    public class ArvoreDeImportacoesDeDadosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeImportacoesDeDadosDTO.NodeTipo> Tipos { get; set; }

        public class NodeAno
        {
            public int Ano { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeImportacoesDeDadosDTO.NodeMes> Meses { get; set; }
        }

        public class NodeMes
        {
            public int Mes { get; set; }
        }

        public class NodeTipo
        {
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeImportacoesDeDadosDTO.NodeAno> Anos { get; set; }
            public string Tipo { get; set; }
        }
    }
}
