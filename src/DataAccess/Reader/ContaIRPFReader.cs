/*
 * Lists the accounts and finds one by reduced code. Zero is rejected with an exception, and an
 * unmatched code returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader {
    public partial class ContaIRPFReader : BasicReader {
        public List<ContaIRPFDTO> ListaContas() {
            return QueryContas.ToList();
        }

        public ContaIRPFDTO ConsultaContaPeloCodigoReduzido(int codigoReduzido) {
            if(codigoReduzido == 0) throw new Exception("Código reduzido inválido!");
            var resultado = QueryContas.FirstOrDefault(c => c.CodigoReduzido == codigoReduzido);
            return resultado;
        }
    }
}
