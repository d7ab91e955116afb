using System.Data.SqlClient;

namespace velleNex.Properties
{
    internal sealed partial class Settings
    {
        private SqlConnection _sSqlConn;

        /// <summary>
        /// Wspólne połączenie do zapisanej (szyfrowanej) bazy; kod otwiera je i zamyka przy każdym użyciu.
        /// </summary>
        public SqlConnection sSqlConn
        {
            get
            {
                if (_sSqlConn == null)
                    _sSqlConn = new SqlConnection(global::Pomocne.Szyfrowanie.Deszyfrujv2(sConnS));
                return _sSqlConn;
            }
            set { _sSqlConn = value; }
        }
    }
}
