/*
 * Turns a supplier search option and its typed argument into the ids of matching suppliers. It
 * loads the full supplier list from ClienteFornecedorReader and filters it in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DTO;
using Domain.Financeiro;
using Infra.Service;
using MobileDataTransfer;

namespace DataAccess.Reader
{
    public class OrdemDeCompraFrotasReader : BasicReader
    {
        private List<int> extraiIdsFornecedores(string opcaoDeBusca, String argumentoBusca)
        {
            switch (opcaoDeBusca)
            {
                // Name options trim the argument and compare in upper case, so a lower-case
                // fragment still matches any supplier whose name contains it in any case.
                case "Razão Social do Fornecedor":
                    var razaoSocial = argumentoBusca.Trim().ToUpper();
                    return new ClienteFornecedorReader().ListaFornecedores().Where(f => f.Nome.ToUpper().Contains(razaoSocial)).Select(f => f.Id).ToList();
                case "Nome Fantasia do Fornecedor":
                    var nomeFantasia = argumentoBusca.Trim().ToUpper();
                    return new ClienteFornecedorReader().ListaFornecedores().Where(f => f.NomeFantasia.ToUpper().Contains(nomeFantasia)).Select(f => f.Id).ToList();
                case "CNPJ do Fornecedor":
                    // Formatting is stripped from the typed CNPJ before the substring test against
                    // f.Cnpj, so only the remaining characters are compared.
                    var cnpj = new FormatadorDeCnpjCpf().RemoveFormatacao(argumentoBusca);
                    return new ClienteFornecedorReader().ListaFornecedores().Where(f => f.Cnpj.Contains(cnpj)).Select(f => f.Id).ToList();
                // Unrecognised options return an empty list instead of throwing.
                default:
                    return new List<int>();
            }

        }
    }
}
