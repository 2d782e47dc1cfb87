/*
 * Plain holder for the details of one server connection: server, database, user name, password,
 * log and key, each a string exposed through a get/set property over a private field. Nothing here
 * checks or fills in values, so every property starts null until a caller assigns it.
 */
namespace MILELOR.V9VIP.Install
{
    public class BwVipServer
    {
        private string _server;
        public string Server 
        {
            get { return _server; }
            set { _server = value; }
        }

        private string _database;
        public string Database 
        {
            get { return _database; }
            set { _database = value; }
        }

        private string _username;
        public string UserName 
        {
            get { return _username; }
            set { _username = value; }
        }

        private string _password;
        public string Password 
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _log;
        public string Log 
        {
            get { return _log; }
            set { _log = value; }
        }

        private string _key;
        public string Key 
        {
            get { return _key; }
            set { _key = value; }
        }
    }
}
