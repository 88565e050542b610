// Starts the stand-in HTTP services (ServidorStubs.cs) on 127.0.0.1 at the port given, until
// the process is stopped: StubServer.exe <port>
using System;
using System.Threading;

namespace Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (new ServidorStubs(int.Parse(args[0])))
            {
                Console.WriteLine("stand-in services on http://127.0.0.1:" + args[0] + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
