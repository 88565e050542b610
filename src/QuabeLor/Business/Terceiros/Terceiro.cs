/*
 * Represents third parties and loads them by ID or by code, together with their account plan and
 * the users that depend on them. Conta and Dependentes query again on every read, using the
 * database the row came from.
 */
using System;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Terceiros
{
    /// <summary>
    /// A third party (a client or a guardian who pays), with its account plan and dependants.
    /// </summary>
    public class Terceiro : tblTerceiro
    {
        public Terceiro()
        {
        }

        public Terceiro(Database db)
            : base(db)
        {
        }

        public long TerceiroID
        {
            get { return ID; }
            set { ID = value; }
        }

        public Plano Conta
        {
            // Never null: a missing plan gives a new, unsaved Plano on the same database.
            get { return Obter<Plano>(Database, refPlano) ?? new Plano(Database); }
        }

        public UtilizadorList Dependentes
        {
            get
            {
                UtilizadorList lst = new UtilizadorList(Database);
                lst.SelectRowByTerceiro(ID);
                return lst;
            }
        }

        public string GetMoradaCompleta()
        {
            // string.Join turns null parts into empty strings and only the ends are trimmed, so a
            // missing postcode leaves two spaces between address and locality.
            return string.Join(" ", new[] { Morada, CodigoPostal, Localidade }).Trim();
        }

        public static Terceiro GetByID(long id)
        {
            return GetByID(Sige3AppBase.Database, id);
        }

        public static Terceiro GetByID(Database db, long id)
        {
            return Obter<Terceiro>(db, id);
        }

        public static Terceiro GetByCodigo(string codigo)
        {
            TerceiroList lst = new TerceiroList(Sige3AppBase.Database);
            lst.SelectByCodigo(codigo);
            // When several rows share the code, the first one the query returns is taken; no ORDER
            // BY is given.
            return lst.Count > 0 ? lst[0] : null;
        }
    }

    public class TerceiroList : DataList<Terceiro>
    {
        public TerceiroList()
        {
        }

        public TerceiroList(Database db)
            : base(db)
        {
        }

        public void SelectByCodigo(string codigo)
        {
            Select("Codigo = @p0", codigo);
        }
    }
}
