/*
 * Carries the cash flow statement's chart of accounts as groups, each with its own list of
 * accounts; each account also repeats its group's Id in IdGrupo.
 */
namespace DataTransfer.DTO
{
    public class PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO
    {
        public System.Collections.Generic.List<Grupo> Grupos { get; set; }


        public class Conta
        {
            public int Id { get; set; }
            public int IdGrupo { get; set; }
            public string Nome { get; set; }
        }

        public class Grupo
        {
            public System.Collections.Generic.List<Conta> Contas { get; set; }

            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
