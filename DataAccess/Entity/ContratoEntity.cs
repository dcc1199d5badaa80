/*
 * Maps rows named Contrato for LINQ to SQL, exposing each column through a notifying property
 * built on BasicEntity. The mapping marks the key as database-generated and TimeStamp as the row
 * version, the same as the other entities in this namespace.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the view Contrato: a contract (of sale of grain, …) of a company with a customer, read from the contracts
    /// that the save jobs write (ContratoDeVendaDeGraos).</summary>
    [Table(Name = "Contrato")]
    public class ContratoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idAnoAgricola;
        private int _idCliente;
        private int _idEmpresa;
        private int _idItemDeEstoque;
        private int _idTipoDeContrato;
        private string _numeroContrato;
        /// <summary>
        /// Quantidade is an int, so fractional quantities cannot be held; assigning a decimal needs
        /// an explicit cast, which truncates 12.5 to 12.
        /// </summary>
        private int _quantidade;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int IdAnoAgricola { get => _idAnoAgricola; set { if (!Equals(_idAnoAgricola, value)) { SendPropertyChanging(); _idAnoAgricola = value; OnPropertyChanged(nameof(IdAnoAgricola)); } } }
        [Column] public int IdCliente { get => _idCliente; set { if (!Equals(_idCliente, value)) { SendPropertyChanging(); _idCliente = value; OnPropertyChanged(nameof(IdCliente)); } } }
        [Column] public int IdEmpresa { get => _idEmpresa; set { if (!Equals(_idEmpresa, value)) { SendPropertyChanging(); _idEmpresa = value; OnPropertyChanged(nameof(IdEmpresa)); } } }
        [Column] public int IdItemDeEstoque { get => _idItemDeEstoque; set { if (!Equals(_idItemDeEstoque, value)) { SendPropertyChanging(); _idItemDeEstoque = value; OnPropertyChanged(nameof(IdItemDeEstoque)); } } }
        [Column] public int IdTipoDeContrato { get => _idTipoDeContrato; set { if (!Equals(_idTipoDeContrato, value)) { SendPropertyChanging(); _idTipoDeContrato = value; OnPropertyChanged(nameof(IdTipoDeContrato)); } } }
        /// <summary>
        /// Static Equals on strings compares ordinally and case-sensitively, so "ab-1" and "AB-1"
        /// count as different and raise both notifications.
        /// </summary>
        [Column] public string NumeroContrato { get => _numeroContrato; set { if (!Equals(_numeroContrato, value)) { SendPropertyChanging(); _numeroContrato = value; OnPropertyChanged(nameof(NumeroContrato)); } } }
        [Column] public int Quantidade { get => _quantidade; set { if (!Equals(_quantidade, value)) { SendPropertyChanging(); _quantidade = value; OnPropertyChanged(nameof(Quantidade)); } } }
    }
}
