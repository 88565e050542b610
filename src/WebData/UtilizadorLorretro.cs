/*
 * Exposes users of type Piscina and their cards as a flat data object, and reports failures
 * through its Erro string rather than by throwing. The static lookups query user lists and wrap
 * either the first match or every match. CreateUser inserts a user, puts them in a group named
 * "Piscinas" (creating that group when it is missing) and issues a card through MakeCard, all
 * inside one transaction on the shared Sige3AppBase.Database. MakeCard and SetCardValidity each
 * have a public overload that passes true for StartTrans, and a private one that CreateUser calls
 * with false while its own transaction is open. GetErro turns each Erros value into a Result with
 * a message.
 */
using System;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor;
using QuabeLor.Types.Enums2;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Business.Cartoes;
using System.Collections.Generic;

namespace WebData {

	public class UtilizadorLorretro {
		/// <summary>
		/// GetErro gives each value its own message; OK maps to a success Result, and any value it
		/// does not match maps to "Erro desconhecido".
		/// </summary>
		internal enum Erros { OK, UtilizadorNull, GrupoNull, CartaoNull, GrupoVisitanteNull, InserirUtilizadorError, InserirGrupoError, ListaVazia, ErroInserirCartao, ErroBlockUser, ErroCreateUser, ErroMakeCard, ErroCardValidity }

		DateTime _BIDataEmissao;
		DateTime _BIDataValidade;
		/// <summary>
		/// Stays at default(DateTime) when the user has no card, because the copying constructor
		/// assigns it only when Cartao is not null.
		/// </summary>
		DateTime _ValidadeCartao;
		long _utilizadorID = 0;
		string _Nome = "";
		string _NomeCartao = "";
		string _BI = "";
		string _BIArquivo = "";
		string _Email = "";
		string _Morada = "";
		long _NumeroCartao = 0;
		string _TelefoneCasa = "";
		string _Telemovel = "";
		/// <summary>
		/// An empty string means success; CreateUser checks MakeCard's result with IsNullOrEmpty on
		/// this field.
		/// </summary>
		string _Erro = "";

		public UtilizadorLorretro() { }
        
		/// <summary>
		/// Note the crossed mapping: NomeCompleto goes to Nome and Nome goes to NomeCartao. A null
		/// user returns early, which leaves an all-default record with an empty Erro, so it looks
		/// like a success.
		/// </summary>
		public UtilizadorLorretro(Utilizador ut) {
            if (ut == null) return;
            _utilizadorID = ut.UtilizadorID;
			_Nome = ut.NomeCompleto;
			_NomeCartao = ut.Nome;
			_BI = ut.BI;
			_BIArquivo = ut.BIArquivo;
			_BIDataEmissao = ut.BIDataEmissao;
			_BIDataValidade = ut.BIValidade;
			_Email = ut.Email;
			_Morada = ut.Morada;
			_NumeroCartao = ut.CardNumber;
			_TelefoneCasa = ut.TelCasa;
			_Telemovel = ut.Telemovel;
			if (ut.Cartao != null) _ValidadeCartao = ut.Cartao.DataValidade;
			_Erro = "";
		}
        
		/// <summary>
		/// Builds an error-only record: only Erro is set, so UtilizadorID stays 0 and the strings
		/// stay empty.
		/// </summary>
		internal UtilizadorLorretro(Erros erro) { _Erro = GetErro(erro).Message; }
        
		public long UtilizadorID { get { return _utilizadorID; } set { _utilizadorID = value; } }
		public string Nome { get { return _Nome; } set { _Nome = value; } }
		public string NomeCartao { get { return _NomeCartao; } set { _NomeCartao = value; } }
		public string BI { get { return _BI; } set { _BI = value; } }
		public string BIArquivo { get { return _BIArquivo; } set { _BIArquivo = value; } }
		public DateTime BIDataEmissao { get { return _BIDataEmissao; } set { _BIDataEmissao = value; } }
		public DateTime BIDataValidade { get { return _BIDataValidade; } set { _BIDataValidade = value; } }
		public string Email { get { return _Email; } set { _Email = value; } }
		public string Morada { get { return _Morada; } set { _Morada = value; } }
		public long NumeroCartao { get { return _NumeroCartao; } set { _NumeroCartao = value; } }
		public string TelefoneCasa { get { return _TelefoneCasa; } set { _TelefoneCasa = value; } }
		public string Telemovel { get { return _Telemovel; } set { _Telemovel = value; } }
		public DateTime ValidadeCartao { get { return _ValidadeCartao; } set { _ValidadeCartao = value; } }
		public string Erro { get { return _Erro; } set { _Erro = value; } }
		
		static Result GetErro (Erros erros) {
			switch (erros) {
			case Erros.OK: return Result.NewOk();
			case Erros.UtilizadorNull: return Result.Error ("Utilizador não existe");
			case Erros.GrupoNull: return Result.Error ("Grupo não existe");
			case Erros.CartaoNull: return Result.Error ("Cartão não existe");
			case Erros.GrupoVisitanteNull: return Result.Error ("Só pode efectuar esta operação para utilizadores externos.");
			case Erros.InserirUtilizadorError: return Result.Error ("Ocorreu um erro a gravar utilizador");
			case Erros.InserirGrupoError: return Result.Error ("Ocorreu um erro a gravar grupo");
			case Erros.ListaVazia: return Result.Error ("A pesquisa não devolveu valores");
			case Erros.ErroInserirCartao: return Result.Error ("Ocorreu um erro a gravar cartão");
			case Erros.ErroBlockUser: return Result.Error ("Ocorreu um erro a bloquear utilizador");
			case Erros.ErroCreateUser: return Result.Error ("Ocorreu um erro a criar utilizador");
			case Erros.ErroMakeCard: return Result.Error ("Ocorreu um erro a criar cartão");
			case Erros.ErroCardValidity: return Result.Error ("Ocorreu um erro a alterar validade");
			default: return Result.Error ("Erro desconhecido");
			}
		}	
		
	  /// <summary>
	  /// Builds the user, then the group link, then the card, and rolls back at the first failure.
	  /// NumAluno is stored as text in ExternalID, which is the value GetByExternalID later
	  /// searches on.
	  /// </summary>
	  public static Result CreateUser(	long NumAluno, 
	                                  string Nome, 
	                                  string Morada, 
	                                  string Email, 
	                                  string Telefone, 
	                                  string Telemovel, 
	                                  string NumCartao)
	  {
            Sige3AppBase.Database.StartTransactionIfStartedByMe(true);
	    try
	    {
        // criar utilizador
			  Utilizador utilizador = new Utilizador( Sige3AppBase.Database );
              utilizador.NomeCompleto = Nome;
              utilizador.Nome = Nome;
              utilizador.Email = Email;
              utilizador.Morada = Morada;
              utilizador.TelCasa = Telefone;
              utilizador.Telemovel = Telemovel;
              utilizador.ExternalID = NumAluno.ToString();
              utilizador.Tipo = UtilizadorTipos.Piscina;
              // An Insert result of zero or less counts as failure.
              if (utilizador.Insert() <= 0)
              {
                    Sige3AppBase.Database.RollbackIfStartedByMe(true);
                    return GetErro(Erros.InserirUtilizadorError);
              }
        // adicionar grupo
            UtilizadorGrupoList ugl = new UtilizadorGrupoList(Sige3AppBase.Database);
            // Loads the groups of type Piscina and finds the one named "Piscinas" by name; -1
            // means no match, and then a new group is created.
            ugl.SelectByTipo (UtilizadorGrupoTipos.Piscina);
            int pos = ugl.IndexOf ("Piscinas");
            if (pos != -1)
              utilizador.Grupos.AddGrupo(ugl[pos]);
            else {
            // se não existir cria novo
              UtilizadorGrupo grupo = new UtilizadorGrupo(Sige3AppBase.Database);
              grupo.Nome = "Piscinas";
              grupo.Tipo = UtilizadorGrupoTipos.Piscina;
              UtilizadorGrupo grupo2 = UtilizadorGrupoList.AddNewGroup(Sige3AppBase.Database, grupo);
              if (grupo2 == null) {
                Sige3AppBase.Database.RollbackIfStartedByMe(true);
                return GetErro(Erros.InserirGrupoError);
              }
              utilizador.Grupos.AddGrupo(grupo2);
            }
        // criar cartão activo para este utilizador
            UtilizadorLorretro ret = MakeCard (false, utilizador.UtilizadorID, Sige3AppBase.Now);
            // MakeCard signals failure only through Erro, so a non-empty Erro is the rollback
            // trigger here.
            if (!string.IsNullOrEmpty(ret.Erro)) {
              Sige3AppBase.Database.RollbackIfStartedByMe(true);
              return Result.Error(ret.Erro);
            }
		    Sige3AppBase.Database.CommitIfStartedByMe(true);
		    return Result.NewOk();
	    }
	    catch (Exception ex)
	    {
		    // Returns the full exception text, stack trace included, as the error message.
		    Sige3AppBase.Database.RollbackIfStartedByMe(true);
		    return Result.Error(ex.ToString());
	    }
	 }


    /// <summary>
    /// Returns only the first match when several users share the BI; an empty result gives a
    /// ListaVazia record.
    /// </summary>
    public static UtilizadorLorretro GetByBI (string BI) {
      UtilizadorList lista = new UtilizadorList(Sige3AppBase.Database);
      lista.SelectByBI (BI);
      if (lista.Count <= 0) return new UtilizadorLorretro (Erros.ListaVazia);
      return new UtilizadorLorretro (lista[0]);
    }
    /// <summary>
    /// An empty search returns a list holding one error record, not an empty list, so callers must
    /// check Erro on the first element.
    /// </summary>
    public static List<UtilizadorLorretro> GetByName (string Name) {
      List<UtilizadorLorretro> lretorno = new List<UtilizadorLorretro>();
      UtilizadorList lista = new UtilizadorList(Sige3AppBase.Database);
      lista.SelectByNomeCompleto (Name);
      if (lista.Count <= 0) {
        lretorno.Add (new UtilizadorLorretro (Erros.ListaVazia)); return lretorno;
      }
      for (int i = 0; i < lista.Count ; i++) {
        lretorno.Add (new UtilizadorLorretro (lista[i]));
        
      }
      return lretorno;
    }
    /// <summary>
    /// Searches by full name with SelectByNomeCompleto, like GetByName, but keeps only the first
    /// match.
    /// </summary>
    public static UtilizadorLorretro GetByProcesso (string Name) {
      UtilizadorList lista = new UtilizadorList(Sige3AppBase.Database);
      lista.SelectByNomeCompleto (Name);
      if (lista.Count <= 0) return new UtilizadorLorretro (Erros.ListaVazia);
      return new UtilizadorLorretro (lista[0]);
    }
    public static UtilizadorLorretro GetByExternalID (string ExternalID) {
      UtilizadorList lista = new UtilizadorList(Sige3AppBase.Database);
      lista.SelectByExternalID (ExternalID);
      // Reports UtilizadorNull here, unlike the other searches, which report ListaVazia when
      // nothing is found.
      if (lista.Count <= 0) return new UtilizadorLorretro (Erros.UtilizadorNull);
      return new UtilizadorLorretro (lista[0]);
    }
    public static UtilizadorLorretro GetByCardSerial (string Serial) {
      Cartao card = Cartao.GetBySerial( Serial );
      if (card == null) return new UtilizadorLorretro (Erros.CartaoNull);
      // A card with no user gets a message that is not in Erros, set straight on Erro.
      if (card.Utilizador == null) return new UtilizadorLorretro { Erro = Result.Error("Cartão sem utilizador").Message };
      return new UtilizadorLorretro (card.Utilizador);
    }  
    

    /// <summary>
    /// Public entry point: runs MakeCard with StartTrans set to true.
    /// </summary>
    public static UtilizadorLorretro MakeCard(long UtilizadorID, DateTime Validade)
    {
        return MakeCard (true, UtilizadorID, Validade);
    }

    /// <summary>
    /// The checks run in order (user exists, group collection present, at least one group, a
    /// Piscina-type group), and each failure rolls back and returns its own Erros record.
    /// </summary>
    static UtilizadorLorretro MakeCard(bool StartTrans, long UtilizadorID, DateTime Validade)
    {
        Sige3AppBase.Database.StartTransactionIfStartedByMe(StartTrans);
	    try
	    {
            Utilizador utilizador = new Utilizador( Sige3AppBase.Database );
            if (!utilizador.Select( UtilizadorID ))
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
                return new UtilizadorLorretro (Erros.UtilizadorNull);
            }
            // A null group collection and an empty one both give GrupoNull.
            if (utilizador.Grupos == null || utilizador.Grupos.Lista == null)
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
                return new UtilizadorLorretro (Erros.GrupoNull);
            }
            if (utilizador.Grupos.Count == 0)
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
                return new UtilizadorLorretro (Erros.GrupoNull);
            }
            // Users with no Piscina-type group get the GrupoVisitanteNull message.
            if (utilizador.Grupos.IndexOfTipo (UtilizadorGrupoTipos.Piscina) == -1)
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
                return new UtilizadorLorretro (Erros.GrupoVisitanteNull);
            }
            
            // Marks the current card as Deleted and saves it before the new card is inserted.
            if (utilizador.Cartao != null)
            {
                // descartar o cartão actual do utilizador
                utilizador.Cartao.deleted = Deleteds.Deleted;
                utilizador.Cartao.Update();
            }

            // inserir um cartão
            Cartao cartao = new Cartao( Sige3AppBase.Database );
            cartao.DataEmissao = Sige3AppBase.Now;
            cartao.DataValidade = Validade;
            cartao.Estado = CartaoEstados.Activo;
            cartao.Tipo = CartaoTipoList.GetByTipo(3);
            cartao.ValidadeActiva = true;
            
            if (cartao.Insert() <= 0)
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
                return new UtilizadorLorretro (Erros.ErroInserirCartao);
            }
            cartao.Atribuir( utilizador );
            
            Sige3AppBase.Database.CommitIfStartedByMe(StartTrans);
            return new UtilizadorLorretro (utilizador);
		    
        }
	    catch 
	    {
		    Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
		    return new UtilizadorLorretro (Erros.ErroMakeCard);
	    }
    }

    /// <summary>
    /// Public entry point: runs SetCardValidity with StartTrans set to true.
    /// </summary>
    public static Result SetCardValidity (long UtilizadorID, DateTime Validade)
    {
        return SetCardValidity (true, UtilizadorID, Validade);
    }

    /// <summary>
    /// Changes only DataValidade on the user's current card; a missing user gives UtilizadorNull
    /// and a missing card gives CartaoNull.
    /// </summary>
    static Result SetCardValidity (bool StartTrans, long UtilizadorID, DateTime Validade)
    {
        Sige3AppBase.Database.StartTransactionIfStartedByMe(StartTrans);
	    try
	    {
            Utilizador utilizador = new Utilizador( Sige3AppBase.Database );
            if (!utilizador.Select( UtilizadorID ))
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
                return GetErro (Erros.UtilizadorNull);
            }
            if (utilizador.Cartao == null)
            {
                Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
                return GetErro (Erros.CartaoNull);
            }
            utilizador.Cartao.DataValidade = Validade;
            utilizador.Cartao.Update ();
            
            Sige3AppBase.Database.CommitIfStartedByMe(StartTrans);
            return Result.NewOk();
		    
        }
	    catch (Exception ex)
	    {
		    Sige3AppBase.Database.RollbackIfStartedByMe(StartTrans);
		    return Result.Error(ex.ToString());
	    }
    }
  }
}
