using System;

namespace QuabeLor.Data
{
    /// <summary>
    /// The named queries that the code calls, each one SQL statement.
    /// </summary>
    public class PropertiesProvider
    {
        private readonly Database _Database;

        public PropertiesProvider(Database db)
        {
            _Database = db;
        }

        private long Long(string sql, params object[] valores)
        {
            object o = _Database.ExecuteScalar(sql, valores);
            return o == null ? 0 : Convert.ToInt64(o);
        }

        /// <summary>
        /// The sender's previous message before this one that it still keeps, 0 when there is none.
        /// </summary>
        public long GetIDAnteriorOrigem(long id, long remetente)
        {
            return Long("SELECT MAX(ID) FROM MensagemOrigem WHERE deleted = 0 AND ID < @p0 AND refRemetente = @p1 AND ID IN (SELECT refMensagemOrigem FROM MensagemEnviada WHERE deleted = 0)", id, remetente);
        }

        public long GetIDProximaOrigem(long id, long remetente)
        {
            return Long("SELECT MIN(ID) FROM MensagemOrigem WHERE deleted = 0 AND ID > @p0 AND refRemetente = @p1 AND ID IN (SELECT refMensagemOrigem FROM MensagemEnviada WHERE deleted = 0)", id, remetente);
        }

        public long GetIDAnteriorDestino(long id, long destinatario)
        {
            return Long("SELECT MAX(ID) FROM MensagemDestino WHERE deleted = 0 AND ID < @p0 AND refDestinatario = @p1", id, destinatario);
        }

        public long GetIDProximaDestino(long id, long destinatario)
        {
            return Long("SELECT MIN(ID) FROM MensagemDestino WHERE deleted = 0 AND ID > @p0 AND refDestinatario = @p1", id, destinatario);
        }

        /// <summary>
        /// Failed portal logins of this card in the last 15 minutes.
        /// </summary>
        public object GetIPCardBloqueado15(string cartao)
        {
            return (int)Long("SELECT COUNT(*) FROM AcessoPortalInvalido WHERE deleted = 0 AND Cartao = @p0 AND Data >= @p1", cartao, _Database.GetNow().AddMinutes(-15));
        }

        /// <summary>
        /// Failed portal logins from this IP in the last 60 minutes.
        /// </summary>
        public object GetIPCardBloqueado60(string ip)
        {
            return (int)Long("SELECT COUNT(*) FROM AcessoPortalInvalido WHERE deleted = 0 AND IP = @p0 AND Data >= @p1", ip, _Database.GetNow().AddMinutes(-60));
        }
    }
}
