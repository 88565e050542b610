using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Senhas
{
    public enum SenhaEstados
    {
        Activa = 0,
        Usada = 1,
        Anulada = 2
    }

    /// <summary>
    /// A meal ticket of a user: its bar code, day, period and state.
    /// </summary>
    public class SenhaCustom : tblSenhaCustom
    {
        public SenhaCustom()
        {
        }

        public SenhaCustom(Database db)
            : base(db)
        {
        }

        public string PeriodoNome
        {
            get { throw new NotImplementedException(); }
        }

        public static bool Import(long periodoID, long utilizadorID, DateTime data, string codigo, string nome)
        {
            throw new NotImplementedException();
        }
    }

    public class SenhaCustomList : DataList<SenhaCustom>
    {
        public SenhaCustomList()
        {
        }

        public SenhaCustomList(Database db)
            : base(db)
        {
        }

        public void SelectRowByUtilizador(long utilizadorID)
        {
            throw new NotImplementedException();
        }
    }
}
