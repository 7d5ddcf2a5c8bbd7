// Stand-in for Microsoft SQL Server, used because SQL Server cannot be had here.
// A small TDS server on 127.0.0.1 that Mono's System.Data.SqlClient connects to; the work is
// handed on to MariaDB through MySqlConnector. Usage: SqlServer [port] [mariadb-connection-string]
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        public const string DefaultMariaDb =
            "Server=127.0.0.1;Port=3306;User ID=eoffice;Password=eoffice;Database=eoffice;" +
            "AllowUserVariables=true;ConvertZeroDateTime=true;GuidFormat=None;Pooling=true;DefaultCommandTimeout=0";

        static int Main(string[] args)
        {
            // varchar parameters arrive in code page 936 (GBK), the code page of Chinese_PRC_CI_AS.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            if (args.Length > 0 && args[0] == "--translate")
            { // shows what a T-SQL text becomes, one statement text a line: SqlServer --translate < file
                for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Translator.Translate(line));
                return 0;
            }
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string maria = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("MARIADB_CONN");
            if (string.IsNullOrEmpty(maria)) maria = DefaultMariaDb;

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                c.NoDelay = true;
                var t = new Thread(new Session(c, maria).Run) { IsBackground = true };
                t.Start();
            }
        }
    }
}
