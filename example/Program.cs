using System;

namespace Example
{
    public static class Program
    {
        // dotnet run --project example [snap] < commands.txt
        // Any start argument turns Cmh's snap box on (a screenshot every timeDelay seconds).
        public static void Main(string[] args)
        {
            Scenes.Snap = args.Length > 0;
            Scenes.Register();
            var host = new Host();
            host.Run("load Start");
            string line;
            while ((line = Console.ReadLine()) != null)
                host.Run(line);
        }
    }
}
