// Starts the stand-in HTTP services (ServidorStubs.cs) on 127.0.0.1 at the port given, over the
// WebData database file given, until the process is stopped: StubServer.exe <port> <database>
using System;
using System.Threading;
using QuabeLor.Sige3.Business;

namespace Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Sige3AppBase.Start(args[1]);
            using (new ServidorStubs(int.Parse(args[0])))
            {
                Console.WriteLine("stand-in services on http://127.0.0.1:" + args[0] + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
