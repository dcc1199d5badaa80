/*
 * Holds a tree of ids from RootNode down. Each Node starts with an empty child list, and the id
 * constructor only sets Id.
 */
namespace DataTransfer.DTO
{
    public class ArvoreDeAutorizacoesDePagamentoDTO
    {
        public DataTransfer.DTO.ArvoreDeAutorizacoesDePagamentoDTO.Node RootNode { get; set; }

        public class Node
        {
            public int Id { get; set; }
            public System.Collections.Generic.List<Node> Nodes { get; set; } = new System.Collections.Generic.List<Node>();

            public Node() { }

            public Node(int id) { Id = id; }
        }
    }
}
