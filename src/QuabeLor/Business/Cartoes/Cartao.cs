/*
 * Card, card type and card list rows with lookups by number, serial, owner and type number. Each
 * lookup selects matching rows and returns the first one, or null when none match. Card lookups
 * order by ID descending, so the most recent row wins, while the type lookup orders ascending.
 * Atribuir ties a card to a user, saving the card before telling the user object.
 */
using System;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Cartoes
{
    /// <summary>
    /// A user's card, with its number, serial and validity.
    /// </summary>
    public class Cartao : tblCartao
    {
        public Cartao()
        {
        }

        public Cartao(Database db)
            : base(db)
        {
        }

        public Utilizador Utilizador
        {
            get { return Obter<Utilizador>(Database, refUtilizador); }
        }

        public Utilizador GetUtilizador()
        {
            return Utilizador;
        }

        public CartaoTipo Tipo
        {
            get { return Obter<CartaoTipo>(Database, refCartaoTipo); }
            // Setting null stores 0 as the type reference.
            set { refCartaoTipo = value == null ? 0 : value.ID; }
        }

        /// <summary>
        /// Gives the card to the user.
        /// </summary>
        public void Atribuir(Utilizador utilizador)
        {
            refUtilizador = utilizador.ID;
            // SetCartao is reached only after the card row saves; a failed save throws with the
            // row's error message.
            if (!Update()) throw new InvalidOperationException(ErrorMsg());
            utilizador.SetCartao(this);
        }

        public static Cartao GetByCardNumber(Database db, long cardNumber)
        {
            CartaoList lst = new CartaoList(db);
            lst.SelectByCardNumber(cardNumber);
            // Several rows may share a number, and the one with the highest ID is returned.
            return lst.Count > 0 ? lst[0] : null;
        }

        public static Cartao GetBySerial(string serial)
        {
            // Uses the application's database, whereas GetByCardNumber takes one as a parameter.
            CartaoList lst = new CartaoList(Sige3AppBase.Database);
            lst.SelectBySerial(serial);
            return lst.Count > 0 ? lst[0] : null;
        }
    }

    public class CartaoList : DataList<Cartao>
    {
        public CartaoList()
        {
        }

        public CartaoList(Database db)
            : base(db)
        {
        }

        public void SelectByCardNumber(long cardNumber)
        {
            Select("CardNumber = @p0 ORDER BY ID DESC", cardNumber);
        }

        public void SelectBySerial(string serial)
        {
            Select("Serial = @p0 ORDER BY ID DESC", serial);
        }

        public static Cartao GetByUtilizador(Database db, long utilizadorID)
        {
            CartaoList lst = new CartaoList(db);
            lst.Select("refUtilizador = @p0 ORDER BY ID DESC", utilizadorID);
            return lst.Count > 0 ? lst[0] : null;
        }
    }

    public class CartaoTipo : tblCartaoTipo
    {
        public CartaoTipo()
        {
        }

        public CartaoTipo(Database db)
            : base(db)
        {
        }
    }

    public class CartaoTipoList : DataList<CartaoTipo>
    {
        public CartaoTipoList()
        {
        }

        public CartaoTipoList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// The card type numbered tipo, null when there is none.
        /// </summary>
        public static CartaoTipo GetByTipo(int tipo)
        {
            CartaoTipoList lst = new CartaoTipoList(Sige3AppBase.Database);
            // When more than one row has the same type number, the lowest ID wins.
            lst.Select("Tipo = @p0 ORDER BY ID", tipo);
            return lst.FirstOrDefault();
        }
    }
}
