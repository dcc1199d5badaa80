/*
 * Holds payroll taxes as a tree of companies, each with its id, name and the years under it; years
 * are leaves.
 */
namespace DataTransfer.DTO
{
    public class ArvoreDeTributosSobreFolhaDTO
    {
        public System.Collections.Generic.List<NodeEmpresa> Empresas { get; set; }


        public class NodeAno
        {
            public int Ano { get; set; }
        }

        public class NodeEmpresa
        {
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeTributosSobreFolhaDTO.NodeAno> Anos { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
        }
    }
}
