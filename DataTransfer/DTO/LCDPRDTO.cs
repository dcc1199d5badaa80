/*
 * Gathers the data for the LCDPR file: companies, rural properties with their counterparts, cash
 * entries and monthly summaries. Normaliza cuts the document, zip and IBGE fields down to digits
 * across all of these lists. CalculaSaldos writes a running balance onto every entry. Both methods
 * walk the lists as they stand, so Itens must already be in order before CalculaSaldos runs.
 * Neither method checks for null, so every list a method reads must be non-null.
 */
using System.Linq;
using Infra.TypeExtension;

namespace DataTransfer.DTO
{
    public class LCDPRDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.Empresa> Empresas { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.ImovelRural> ImoveisRurais { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.Item> Itens { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.ResumoDeMes> ResumosDosMeses { get; set; }
        /// <summary>The rural properties the companies explore in the period (those in the book).</summary>
        public System.Collections.Generic.List<int> IdsImoveisExplorados => ImoveisRurais.Select(i => i.Id).ToList();

        /// <summary>Runs the cash balance down the entries, in their order (date, then entry).</summary>
        public void CalculaSaldos()
        {
            // Starts from zero, so the first entry's Saldo is just its inflow minus its outflow,
            // with no opening balance carried in.
            decimal saldo = 0;
            // A missing value counts as zero. Entries of 100 in, then 30 out, then an entry with
            // both values null give balances 100, 70 and 70. The chained assignment updates saldo
            // and the entry together, so each entry holds the total of all entries up to and
            // including itself.
            foreach (var item in Itens)
                item.Saldo = saldo = saldo + item.ValorEntrada.GetValueOrDefault() - item.ValorSaida.GetValueOrDefault();
        }

        /// <summary>Leaves the documents (CPF/CNPJ), zip codes and the IBGE codes with their digits only, as the LCDPR file takes them.</summary>
        public void Normaliza()
        {
            // The ?. keeps a null field null instead of calling RemoveNonNumericChars on it.
            string d(string s) => s?.RemoveNonNumericChars();
            // Throws if Empresas is null, and a null element inside it would also throw.
            foreach (var e in Empresas)
            {
                e.CnpjCpf = d(e.CnpjCpf); e.CpfProdutorRural = d(e.CpfProdutorRural);
                // Endereco is checked first because a company may have no address. The other
                // address fields are left as they are.
                if (e.Endereco != null) { e.Endereco.Cep = d(e.Endereco.Cep); e.Endereco.CodigoIbgeDoMunicipio = d(e.Endereco.CodigoIbgeDoMunicipio); }
            }
            // Each property needs a non-null Contrapartes list, because the inner loop does not
            // check for null.
            foreach (var i in ImoveisRurais)
            {
                i.Cep = d(i.Cep); i.CodigoIbgeDoMunicipio = d(i.CodigoIbgeDoMunicipio); i.Caepf = d(i.Caepf);
                // Both Cnpj and Cpf are normalized, whichever of them is filled, together with the
                // document of the linked company.
                foreach (var c in i.Contrapartes) { c.Cnpj = d(c.Cnpj); c.Cpf = d(c.Cpf); c.CnpjCpfDaEmpresa = d(c.CnpjCpfDaEmpresa); }
            }
            // Only the client or supplier document changes on entries; bank, agency and account
            // codes stay as they are.
            foreach (var item in Itens) item.CnpjCpfDoClienteFornecedor = d(item.CnpjCpfDoClienteFornecedor);
        }

        /// <summary>
        /// A party in a rural property, linked to it through IdImovel and carrying its own share.
        /// IdEmpresa is nullable, and NomeDaEmpresa and CnpjCpfDaEmpresa describe that optional
        /// company.
        /// </summary>
        public class ContraparteDeImovelRural
        {
            public int Id { get; set; }
            public int IdImovel { get; set; }
            public int? IdEmpresa { get; set; }
            public string Cnpj { get; set; }
            public string Cpf { get; set; }
            public string CnpjCpfDaEmpresa { get; set; }
            public int CodigoDoTipo { get; set; }
            public string Natureza { get; set; }
            public string Nome { get; set; }
            public string NomeDaEmpresa { get; set; }
            public decimal PercentagemDeParticipacao { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string CnpjCpf { get; set; }
            public string CpfProdutorRural { get; set; }
            public string RazaoSocial { get; set; }
            public DataTransfer.DTO.LCDPRDTO.EnderecoDeEmpresa Endereco { get; set; }
        }

        public class EnderecoDeEmpresa
        {
            public string Logradouro { get; set; }
            public string Numero { get; set; }
            public string Complemento { get; set; }
            public string Bairro { get; set; }
            public string Cep { get; set; }
            public string CodigoIbgeDoMunicipio { get; set; }
            public string SiglaDoEstado { get; set; }
            public string Email { get; set; }
            public string Telefone { get; set; }
        }

        /// <summary>
        /// A rural property whose address is held in flat fields rather than through
        /// EnderecoDeEmpresa. Its Id is the value that IdsImoveisExplorados collects.
        /// </summary>
        public class ImovelRural
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdMunicipio { get; set; }
            public string Nome { get; set; }
            public string Nirf { get; set; }
            public string Caepf { get; set; }
            public string NumeroDaInscricaoEstadual { get; set; }
            public int CodigoDoTipoDeExploracao { get; set; }
            public decimal PercentagemDeParticipacao { get; set; }
            public string Endereco { get; set; }
            public string Numero { get; set; }
            public string Complemento { get; set; }
            public string Bairro { get; set; }
            public string Cep { get; set; }
            public string CodigoIbgeDoMunicipio { get; set; }
            public string SiglaDoEstado { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.ContraparteDeImovelRural> Contrapartes { get; set; }
        }

        /// <summary>
        /// One cash entry. Inflow and outflow are nullable and CalculaSaldos reads a null as zero,
        /// so an entry can carry either value, both or neither.
        /// </summary>
        public class Item
        {
            public int IdLancamento { get; set; }
            public int? IdMovimentacaoFinanceira { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public System.DateTime DataReferencia { get; set; }
            public int? IdContaCorrente { get; set; }
            public string TipoDeConta { get; set; }
            public string CodigoDoBanco { get; set; }
            public string NomeDoBanco { get; set; }
            public string CodigoDaAgencia { get; set; }
            public string NumeroDaContaCorrente { get; set; }
            public int TipoLanc { get; set; }
            public string NumeroDocumento { get; set; }
            public int? IdImovelRural { get; set; }
            public string Origem { get; set; }
            public int CodigoDoTipoDeDocumento { get; set; }
            public string Historico { get; set; }
            public int? IdClienteFornecedor { get; set; }
            /// <summary>
            /// Normaliza reduces this to digits.
            /// </summary>
            public string CnpjCpfDoClienteFornecedor { get; set; }
            public string NomeDoClienteFornecedor { get; set; }
            public decimal? ValorEntrada { get; set; }
            public decimal? ValorSaida { get; set; }
            /// <summary>The cash balance after the entry (CalculaSaldos).</summary>
            public decimal Saldo { get; set; }
        }

        /// <summary>
        /// Totals for one month. Its values are non-nullable, and its Saldo is assigned from
        /// outside, because CalculaSaldos only fills Item.Saldo.
        /// </summary>
        public class ResumoDeMes
        {
            public int Ano { get; set; }
            public int Mes { get; set; }
            public decimal ValorEntrada { get; set; }
            public decimal ValorSaida { get; set; }
            public decimal Saldo { get; set; }
            /// <summary>
            /// The first day of the month. If Ano and Mes are left at zero, reading it throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public System.DateTime DataReferencia => new System.DateTime(Ano, Mes, 1);
        }
    }
}
