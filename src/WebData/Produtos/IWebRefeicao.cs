namespace WebData.Produtos
{
    /// <summary>
    /// A meal as the web layer shows it.
    /// </summary>
    public interface IWebRefeicao
    {
    }
}
