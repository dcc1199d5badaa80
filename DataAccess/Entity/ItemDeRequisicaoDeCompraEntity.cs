/*
 * Maps a purchase-requisition item row for LINQ to SQL and can also follow changes raised by
 * another object. Each column setter compares the new value with its field. Only when they differ
 * does it wrap the write between SendPropertyChanging and OnPropertyChanged from BasicEntity.
 * BOChanged has the shape of a PropertyChanged handler, so it can be subscribed to another
 * object's event. It passes the sender and event data to PropertyCopier.Copia, with this entity as
 * the third argument.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ItemDeRequisicaoDeCompra: an item of a purchase requisition.</summary>
    [Table(Name = "ItemDeRequisicaoDeCompra")]
    public class ItemDeRequisicaoDeCompraEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private string _aplicacao;
        private string _destino;
        private int? _idItemDeEstoque;
        private int? _idItemDeImobilizado;
        private int _idRequisicaoDeCompra;
        private int? _idUnidadeDeMedida;
        private string _nomeDoItem;
        private string _observacoes;
        private string _prioridade;
        private decimal _quantidade;
        private string _referencia;
        private string _referenciaAlternativa;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Strings go through object.Equals, which ends in ordinal string comparison. So "Norte"
        /// and "norte" differ, and null versus an empty string is also a change; either assignment
        /// fires both notices.
        /// </summary>
        [Column] public string Aplicacao { get => _aplicacao; set { if (!Equals(_aplicacao, value)) { SendPropertyChanging(); _aplicacao = value; OnPropertyChanged(nameof(Aplicacao)); } } }
        [Column] public string Destino { get => _destino; set { if (!Equals(_destino, value)) { SendPropertyChanging(); _destino = value; OnPropertyChanged(nameof(Destino)); } } }
        /// <summary>
        /// Stock item and fixed-asset item are separate nullable links. Nothing here requires one
        /// of them or stops both being set, and assigning null over null sends no notice.
        /// </summary>
        [Column] public int? IdItemDeEstoque { get => _idItemDeEstoque; set { if (!Equals(_idItemDeEstoque, value)) { SendPropertyChanging(); _idItemDeEstoque = value; OnPropertyChanged(nameof(IdItemDeEstoque)); } } }
        [Column] public int? IdItemDeImobilizado { get => _idItemDeImobilizado; set { if (!Equals(_idItemDeImobilizado, value)) { SendPropertyChanging(); _idItemDeImobilizado = value; OnPropertyChanged(nameof(IdItemDeImobilizado)); } } }
        /// <summary>
        /// The requisition link is the only non-nullable id besides the key, so it reads 0 until
        /// assigned.
        /// </summary>
        [Column] public int IdRequisicaoDeCompra { get => _idRequisicaoDeCompra; set { if (!Equals(_idRequisicaoDeCompra, value)) { SendPropertyChanging(); _idRequisicaoDeCompra = value; OnPropertyChanged(nameof(IdRequisicaoDeCompra)); } } }
        [Column] public int? IdUnidadeDeMedida { get => _idUnidadeDeMedida; set { if (!Equals(_idUnidadeDeMedida, value)) { SendPropertyChanging(); _idUnidadeDeMedida = value; OnPropertyChanged(nameof(IdUnidadeDeMedida)); } } }
        [Column] public string NomeDoItem { get => _nomeDoItem; set { if (!Equals(_nomeDoItem, value)) { SendPropertyChanging(); _nomeDoItem = value; OnPropertyChanged(nameof(NomeDoItem)); } } }
        [Column] public string Observacoes { get => _observacoes; set { if (!Equals(_observacoes, value)) { SendPropertyChanging(); _observacoes = value; OnPropertyChanged(nameof(Observacoes)); } } }
        [Column] public string Prioridade { get => _prioridade; set { if (!Equals(_prioridade, value)) { SendPropertyChanging(); _prioridade = value; OnPropertyChanged(nameof(Prioridade)); } } }
        /// <summary>
        /// Equal decimals of different scale, such as 3.0 and 3.000, compare equal, so the stored
        /// scale is kept and no notice fires.
        /// </summary>
        [Column] public decimal Quantidade { get => _quantidade; set { if (!Equals(_quantidade, value)) { SendPropertyChanging(); _quantidade = value; OnPropertyChanged(nameof(Quantidade)); } } }
        [Column] public string Referencia { get => _referencia; set { if (!Equals(_referencia, value)) { SendPropertyChanging(); _referencia = value; OnPropertyChanged(nameof(Referencia)); } } }
        [Column] public string ReferenciaAlternativa { get => _referenciaAlternativa; set { if (!Equals(_referenciaAlternativa, value)) { SendPropertyChanging(); _referenciaAlternativa = value; OnPropertyChanged(nameof(ReferenciaAlternativa)); } } }

        /// <summary>
        /// All work is done by PropertyCopier.Copia; this entity adds no filtering of the sender or
        /// the property name.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}
