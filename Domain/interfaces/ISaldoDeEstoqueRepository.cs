/*
 * Declares three queries, each returning a list of SaldoDeEstoqueBO. One takes a list of
 * LocalItemLoteDTO at a date. The others take items of one location id, either current or at a
 * date.
 */
using System.Collections.Generic;
using System;
using Domain.Estoques;
using DataTransfer.DTO;
namespace Domain.interfaces
{
    public interface ISaldoDeEstoqueRepository
    {
            List<SaldoDeEstoqueBO> ListaSaldos(List<LocalItemLoteDTO> locaisItensLotes, DateTime data);
        List<SaldoDeEstoqueBO> ListaSaldosAtuais(int idLocal, IEnumerable<int> idsItens);
        List<SaldoDeEstoqueBO> ListaSaldos(int idLocal, IEnumerable<int> idsItens, DateTime data);
}
}
