namespace WebData.SIGE.PT.DataObjects


		{
    /// <summary>
    /// Define as Permissões possíveis associadas a um Perfil para o Envio de  
    /// Mensagens.
    /// Atenção a Escola aqui aplica-se a Escola/Universidade/Externato/Faculade/etc...
    /// mas não se aplica a Cursos/Departamentos/Disciplinas/etc...
    /// </summary>
    public enum PermissoesEnvioMensagem
          {
        /// <summary>
		    /// Permissão para o perfil Enviar Mensagens para Toda a Escola.
		    /// </summary>
		    Escola = 1,
		    /// <summary>
		    /// Permissão para o perfil Enviar Mensagens para a Turma.
		    /// </summary>
		    DirectorTurma = 2,
		    /// <summary>
		    /// Permissão para o perfil enviar Mensagens para a sua conta.
		    /// </summary>
		    GestorConta = 3
	    }		
		}
