/*
 * Defines the two exchange situations, open and closed, as shared static instances, and finds one
 * by its id.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class SituacaoDeCambioVO
    {
        public static readonly SituacaoDeCambioVO EmAberto = new SituacaoDeCambioVO { Id = 1, Nome = "Em aberto" };
        public static readonly SituacaoDeCambioVO Encerrado = new SituacaoDeCambioVO { Id = 2, Nome = "Encerrado" };
        public static readonly List<SituacaoDeCambioVO> Situacoes = new List<SituacaoDeCambioVO> { EmAberto, Encerrado };

        public int Id { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Returns null for an id that is not in Situacoes, such as 3.
        /// </summary>
        public static SituacaoDeCambioVO Situacao(int id) => Situacoes.FirstOrDefault(s => s.Id == id);

        /// <summary>
        /// Returns the name, so a list bound to these items shows "Em aberto" or "Encerrado".
        /// </summary>
        public override string ToString() => Nome;
    }
}
