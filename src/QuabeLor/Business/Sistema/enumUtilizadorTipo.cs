namespace QuabeLor.Business.Sistema
{
    /// <summary>
    /// Whose process number a lookup is given: a student's, or a guardian's (the student's
    /// number, which the guardian signs in with).
    /// </summary>
    public enum enumUtilizadorTipo
    {
        Aluno = 1,
        Encarregado = 2
    }
}
