// Stand-in for the QuanoLin backend as a program: dotnet run --project stubs/QuanoLin.Api -- --port 5080 [--seed file]
using System;

namespace QuanoLin.Api
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = 5080;
            string seed = null;
            for (var i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--seed")
                {
                    seed = args[i + 1];
                }
            }
            using var server = ApiServer.Start(port, seed);
            Console.WriteLine($"Listening on {server.BaseUrl}");
            server.WaitForShutdown();
        }
    }
}
