// Stand-in del servidor de aplicaciones Kactus: hospeda KRlHvextServicio hasta Enter o hasta que lo terminen.
using System;
using System.Threading;

namespace KRlHvextServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var lObjHost = KRlHvextServicio.Abrir(args[0]))
            {
                Console.WriteLine("Servidor Kactus (stand-in) en net.tcp://localhost:" + args[0] + "/IKRlHvextWCF");
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
