/*
 * Maps a row of the ExcecaoDORNEVO table to an object for LINQ to SQL, with each column held in a
 * private field behind a property. Every setter compares the new value with the stored one. Only
 * when they differ does it assign the value and call OnPropertyChanged with the matching Change
 * member, so setting an equal value is silent. BOChanged is shaped as a
 * PropertyChangedEventHandler: attached to another object's PropertyChanged event, it copies that
 * object's IdLeitura into this entity whenever that property is reported as changed.
 */
namespace DataAccess.Entity
{
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="ExcecaoDORNEVO")]
    public class ExcecaoFrotasEntity : Domain.entity.BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger's variable windows by
        /// DebuggerBrowsable(Never), so inspect the public properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdLeitura;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Objeto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdObjeto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Numero;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Descricao;

        /// <summary>
        /// IsDbGenerated tells LINQ to SQL that the database supplies this key on insert, and the
        /// value is read back into the property afterwards.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this._Id = value;
                    this.OnPropertyChanged(Change.Id);
                }
            }
        }

        /// <summary>
        /// As the IsVersion column, it is what LINQ to SQL compares on update and delete to detect
        /// that the row changed meanwhile. Object.Equals on arrays compares references, so
        /// assigning a new array with the same bytes still counts as a change.
        /// </summary>
        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                if (System.Object.Equals(this._TimeStamp, value) == false)
                {
                    this._TimeStamp = value;
                    this.OnPropertyChanged(Change.TimeStamp);
                }
            }
        }

        [Column]
        public int IdLeitura
        {
            get
            {
                return this._IdLeitura;
            }
            set
            {
                if (this._IdLeitura != value)
                {
                    this._IdLeitura = value;
                    this.OnPropertyChanged(Change.IdLeitura);
                }
            }
        }

        [Column]
        public string Objeto
        {
            get
            {
                return this._Objeto;
            }
            set
            {
                if (string.Equals(this._Objeto, value) == false)
                {
                    this._Objeto = value;
                    this.OnPropertyChanged(Change.Objeto);
                }
            }
        }

        [Column]
        public int IdObjeto
        {
            get
            {
                return this._IdObjeto;
            }
            set
            {
                if (this._IdObjeto != value)
                {
                    this._IdObjeto = value;
                    this.OnPropertyChanged(Change.IdObjeto);
                }
            }
        }

        [Column]
        public int Numero
        {
            get
            {
                return this._Numero;
            }
            set
            {
                if (this._Numero != value)
                {
                    this._Numero = value;
                    this.OnPropertyChanged(Change.Numero);
                }
            }
        }

        [Column]
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                if (string.Equals(this._Descricao, value) == false)
                {
                    this._Descricao = value;
                    this.OnPropertyChanged(Change.Descricao);
                }
            }
        }

        /// <summary>
        /// Returns at once for any other property name. The value is read by reflection, so sender
        /// can be any type exposing an int IdLeitura. A null sender, a missing property or a
        /// non-int value throws inside the try and is swallowed, leaving IdLeitura unchanged; a
        /// copied equal value raises no notification.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdLeitura")
            {
                return;
            }

            try
            {
                this.IdLeitura = (int)sender.GetType().GetProperty("IdLeitura").GetValue(sender, null);
            }
            catch
            {
            }
        }
    }
}
