/*
 * Holds one party that can be client, supplier and employee at once. It stores documents, address,
 * contacts, ledger account links, rebate rates, protest and NFS-e settings, and Pix data, plus
 * child lists of categories and bank accounts. The constructor registers a PropertyChanged
 * handler: whenever an "Id" change is raised, it copies Id into every child already in either
 * list. Children added later keep their own value. RaizDoCnpj and CnpjCpf are derived from the
 * document fields, and Municipio looks up IdMunicipio through a new repository on each read.
 */
using System.Linq;
namespace Domain.Financeiro
{
    public class ClienteFornecedorBO : BasicBO
    {
        public bool Ativo { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Cnpj { get; set; }
        /// <summary>The CNPJ's first eight digits (the company's root, shared by its branches); empty without a CNPJ.</summary>
        public string RaizDoCnpj => new string((Cnpj ?? "").Where(char.IsDigit).Take(8).ToArray());
        public string Complemento { get; set; }
        public string Cpf { get; set; }
        /// <summary>The CNPJ of a legal person, the CPF of a natural one.</summary>
        public string CnpjCpf => Juridica ? Cnpj : Cpf;
        /// <summary>
        /// Builds a new MunicipioRepository on every read and ignores Repositorio. JsonIgnore keeps
        /// Newtonsoft serialization from running the lookup.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public MunicipioBO Municipio => new global::DataAccess.Repository.MunicipioRepository().ConsultaMunicipio(IdMunicipio);
        /// <summary>
        /// Initialized so the Pix fields of a new instance can be read without a null check.
        /// </summary>
        public Domain.Financeiro.ClienteFornecedorBO.DadosPixBO DadosPix { get; set; } = new Domain.Financeiro.ClienteFornecedorBO.DadosPixBO();
        public int DiasProtesto { get; set; }
        public string Email { get; set; }
        public string EmailNFe { get; set; }
        public string EmailNotificacaoPagamentos { get; set; }
        public string Fax { get; set; }
        public string FormaDeCobranca { get; set; }
        public string FormaDeLancamentoDosRebates { get; set; }
        public int? IdContaCliente { get; set; }
        public int? IdContaDeReceita { get; set; }
        public int? IdContaFornecedor { get; set; }
        public int? IdContaFuncionario { get; set; }
        public int? IdModeloNFServicos { get; set; }
        public int IdMunicipio { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string InscricaoEstadual { get; set; }
        public string InscricaoMunicipal { get; set; }
        public string InscricaoSuframa { get; set; }
        public bool IsCliente { get; set; }
        public bool IsEnvioAutomaticoNFSe { get; set; }
        public bool IsFornecedor { get; set; }
        public bool IsFuncionario { get; set; }
        public bool IsProtestar { get; set; }
        public bool Juridica { get; set; }
        public string Logradouro { get; set; }
        public string Nome { get; set; }
        public string NomeFantasia { get; set; }
        public string Numero { get; set; }
        public string Pais { get; set; }
        public decimal PercentagemDeRebateMateriais { get; set; }
        public decimal PercentagemDeRebateServicos { get; set; }
        public string Rg { get; set; }
        public decimal TaxaDeAdministracao { get; set; }
        public string Telefone { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        /// <summary>
        /// Must not be null. The Id handler calls ForEach on both lists, and AdicionaCategorias and
        /// AdicionaContasCorrentes call AddRange directly without recreating a null list.
        /// </summary>
        public System.Collections.Generic.List<Categoria> Categorias { get; set; } = new System.Collections.Generic.List<Categoria>();
        public System.Collections.Generic.List<ContaCorrente> ContasCorrentes { get; set; } = new System.Collections.Generic.List<ContaCorrente>();

        public ClienteFornecedorBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) =>
            {
                // Any other property name returns at once, so only a raised "Id" notification
                // passes the key on.
                if (e.PropertyName != "Id") return;
                // Assigns through each child's setter, so each child raises its own notification.
                // For example, with two categories and one bank account, an Id change to 42 sets
                // all three children to 42.
                Categorias.ForEach(c => c.IdClienteFornecedor = Id);
                ContasCorrentes.ForEach(c => c.IdClienteFornecedor = Id);
            };
        }

        /// <summary>
        /// Appends without setting IdClienteFornecedor. Children added after the Id notification
        /// keep their value until Id is raised again.
        /// </summary>
        public void AdicionaCategorias(System.Collections.Generic.IEnumerable<Categoria> categorias) => Categorias.AddRange(categorias);
        public void AdicionaContasCorrentes(System.Collections.Generic.IEnumerable<ContaCorrente> contas) => ContasCorrentes.AddRange(contas);

        public class Categoria : BasicBO
        {
            /// <summary>
            /// Nullable here, while ContaCorrente's key is a plain int that stays 0 until the
            /// handler or a caller sets it.
            /// </summary>
            private int? idClienteFornecedor;
            /// <summary>
            /// Notifies on every assignment, even when the value does not change.
            /// </summary>
            public int? IdClienteFornecedor { get => idClienteFornecedor; set { idClienteFornecedor = value; Notifica("IdClienteFornecedor"); } }
            public int IdCategoria { get; set; }
        }

        public class ContaCorrente : BasicBO
        {
            private int idClienteFornecedor;
            public int IdClienteFornecedor { get => idClienteFornecedor; set { idClienteFornecedor = value; Notifica("IdClienteFornecedor"); } }
            public int IdBanco { get; set; }
            public string Numero { get; set; }
            public string CodigoAgencia { get; set; }

            public string NomeDoFavorecido { get; set; }

            public string Operacao { get; set; }

            public string TipoDeConta { get; set; }

            public string Variacao { get; set; }
        }

        public class DadosPixBO
        {
            public string Chave { get; set; }
            public int? IdBanco { get; set; }
            public string TipoDeChave { get; set; }
        }
    }
}
