/*
 * Declares a reader deriving from BasicReader that creates its own Repositorio instance, held
 * through the IRepositorio interface.
 */
using Components;
using Components.Interfaces;
using DataAccess.Context;
using DataTransfer.DTO;
using DataAccess.Entity;
using Domain.Entradas;
using Domain.Emails;
using DataTransfer.Constantes;
using DataTransfer.EnvioArquivo;
using Domain.interfaces;
using Domain.Racoes;
using Infra.TypeExtension;
using Infra.TypeExtension.RemoveAccent;

namespace DataAccess.Reader
{
    public class ReciboDeServicosProxyReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
    }
}
