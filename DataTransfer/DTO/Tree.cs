using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>A tree to show: a named root whose nodes hold nodes in turn; each node sums the area of the ones below it.</summary>
    public class Tree
    {
        public string Nome { get; set; }
        public List<Node> Nodes { get; set; } = new List<Node>();

        public class Node
        {
            public int Id { get; set; }
            public string Tipo { get; set; }
            public string Nome { get; set; }
            public decimal Area { get; set; }
            public List<Node> Nodes { get; set; } = new List<Node>();

            public decimal AreaTotal => Nodes.Any() ? Nodes.Sum(n => n.AreaTotal) : Area;
        }
    }
}
