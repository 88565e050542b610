namespace QuabeLor.Types.Enums2
{
    public enum CartaoEstados
    {
        Activo = 0,
        Cancelado = 1
    }

    /// <summary>
    /// How an access was judged; 0 is a valid pass.
    /// </summary>
    public enum AccessValidation
    {
        Validate = 0,
        Invalidate = 1
    }

    /// <summary>
    /// Weekdays by their Portuguese names.
    /// </summary>
    public static class DiasSemana
    {
        public const System.DayOfWeek Domingo = System.DayOfWeek.Sunday;
    }

    public enum TiposDocumento
    {
        Venda = 0,
        Financeiro = 1
    }

    public enum UtilizadorTipos
    {
        Aluno = 1,
        Encarregado = 2,
        Funcionario = 3,
        Piscina = 4
    }
}
