/*
 * Transfer object holding a list of Fazenda entries, each with an Id, a Nome and an integer Ativa.
 */
using System.Collections.Generic;

namespace MobileDataTransfer.DTO
{
    public class FazendasMDTO
    {
        public List<Fazenda> Fazendas { get; set; }

        public class Fazenda
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public int Ativa { get; set; }
        }
    }
}
